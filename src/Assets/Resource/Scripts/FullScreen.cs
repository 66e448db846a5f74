/*
 * Moves this sprite to the world point under the screen center, keeping its z, and scales it 1000
 * times in x and y to cover the view.
 */
using UnityEngine;

public class FullScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    tk2dSprite tk2dSp = this.gameObject.GetComponent<tk2dSprite>();
		float width = tk2dSp.GetBounds().size.x;
		float height = tk2dSp.GetBounds().size.y;

		float biasWidth = Screen.width / 2;
		float biasHeight = Screen.height / 2;
		
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(biasWidth, biasHeight, 0));
		tk2dSp.transform.localPosition = new Vector3(pos.x, pos.y, this.transform.localPosition.z);
		tk2dSp.transform.localScale = new Vector3(1000, 1000, 1); 
	}
}
