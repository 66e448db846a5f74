/*
 * Stretches the attached GUITexture's pixel inset over the whole screen once, at Start.
 */
using UnityEngine;

public class GUITextureFullScreen : MonoBehaviour {
	private GUITexture guiTexture;
	
	void Awake () {
		guiTexture = gameObject.GetComponent<GUITexture>();
	}
	
	void Start () {
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);	
	}
}
