// Stand-in for 2D Toolkit's tk2dSprite (the real plugin is not available here): blank sprites by name, no rendering.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	public Vector2 size = Vector2.one;	// the sprite's size in its own space, before scale (set up by the player)
	[SerializeField] int _spriteId;
	[SerializeField] Vector3 _scale = Vector3.one;

	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }

	// Any name is a blank sprite: a name not yet in the collection is added to it, so its id stays the same afterwards.
	public int GetSpriteIdByName(string name)
	{
		int id = collection.spriteNames.IndexOf(name);
		if (id < 0) { id = collection.spriteNames.Count; collection.spriteNames.Add(name); }
		return id;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		if (collection == null || _spriteId < 0 || _spriteId >= collection.spriteNames.Count) return null;
		return new tk2dSpriteDefinition { name = collection.spriteNames[_spriteId] };
	}

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { collection = newCollection; _spriteId = newSpriteId; }

	// In the sprite's own space, as 2D Toolkit's: the size times scale, not the transform's scale.
	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(size.x * _scale.x, size.y * _scale.y, 0f)); }
}

public class tk2dSpriteDefinition
{
	public string name;
}
