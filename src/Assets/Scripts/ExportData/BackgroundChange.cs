/*
 * Persistent background that swaps its texture per chapter, loading
 * "Image/Background/ch{n}_background" from Resources only when the requested chapter differs from
 * the current one.
 */
using UnityEngine;

public class BackgroundChange : MonoBehaviour {
	
	public GUITexture baseTexture;
	public int chapter = -1;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void ChangeChapter (int chapter) {
		if(this.chapter != chapter){
			this.chapter = chapter;
			string fullPath = "Image/Background/ch"+chapter+"_background";
			baseTexture.texture = (Texture)Resources.Load(fullPath, typeof(Texture));
		}
	}
}
