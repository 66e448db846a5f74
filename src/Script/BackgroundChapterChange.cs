/*
 * Reskins the child tk2d sprites with the sprite collection for a given chapter, keeping each
 * sprite's id so that only the art set changes.
 */
using UnityEngine;

public class BackgroundChapterChange : MonoBehaviour 
{
	public tk2dSpriteCollection[] collections;
	
	public void OnChapterChange(int chapter)
	{
		if(collections != null && collections.Length > 0)
		{
			// The chapter wraps around the collection count. For example, chapter 7 with 5
			// collections picks collection 2.
			chapter %= collections.Length;
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			// Acts only when exactly five child sprites are found; otherwise the sprites are left
			// as they are.
			if(sprites != null && sprites.Length == 5)
			{
				// error would have occured if the number of images was not 5
				sprites[0].SwitchCollectionAndSprite(collections[chapter].spriteCollection, sprites[0].spriteId);
				sprites[1].SwitchCollectionAndSprite(collections[chapter].spriteCollection, sprites[1].spriteId);
				sprites[2].SwitchCollectionAndSprite(collections[chapter].spriteCollection, sprites[2].spriteId);
				sprites[3].SwitchCollectionAndSprite(collections[chapter].spriteCollection, sprites[3].spriteId);
				sprites[4].SwitchCollectionAndSprite(collections[chapter].spriteCollection, sprites[4].spriteId);
			}
		}
	}
	
} // end of class
