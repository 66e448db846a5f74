/*
 * Swaps this object's animation library for the scene's tk2dSpriteAnimation named "Bubble_0" plus
 * the chapter number.
 */
using UnityEngine;

public class BubbleChapterChange : MonoBehaviour {

	public void OnChapterChange(int chapter) {
		tk2dAnimatedSprite ani = this.gameObject.GetComponent<tk2dAnimatedSprite>();
		
		 Object[] animations = Object.FindObjectsOfType(typeof(tk2dSpriteAnimation));
	    foreach (Object obj in animations) {
			tk2dSpriteAnimation animation = (tk2dSpriteAnimation)obj;
			if (animation.name.Equals("Bubble_0" + chapter)) {
				ani.anim = animation;	
			} 
	    } 
	}
}
