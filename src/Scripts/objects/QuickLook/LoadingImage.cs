/*
 * Swaps this object's GUITexture for the named image in Image/Loading.
 */
using UnityEngine;

public class LoadingImage : MonoBehaviour {
	
	void SetLoadingImg(string name){
		guiTexture.texture = (Texture)Resources.Load("Image/Loading/" + name, typeof(Texture));
	}
}
