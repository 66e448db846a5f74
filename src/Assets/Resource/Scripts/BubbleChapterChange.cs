using UnityEngine;

public class BubbleChapterChange : MonoBehaviour {

	public void OnChapterChange(int chapter) {
		tk2dAnimatedSprite ani = this.gameObject.GetComponent<tk2dAnimatedSprite>();
		
		 Object[] ary = Object.FindObjectsOfType(typeof(tk2dSpriteAnimation));
	    foreach (Object value in ary) {
			tk2dSpriteAnimation value2 = (tk2dSpriteAnimation)value;
			if (value2.name.Equals("Bubble_0" + chapter)) {
				ani.anim = value2;	
			} 
	    } 
	}
}
