/*
 * Full-screen overlay that survives scene loads and fades its GUITexture from opaque to clear
 * after each level load, stepping the alpha once per frame in Update.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {
	
	public int frames;
	private int frameCount;
	
	private bool onStart;
	
	public GUITexture texture;
	
	private int originAlpha = 1;
	private int destinationAlpha;
	
	private void Awake(){
		texture = this.gameObject.GetComponent<GUITexture>();
	}
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnLevelWasLoaded(int level){
		FadeIn();
	}
	
	// Update is called once per frame
	void Update () {
		if(onStart){
			frameCount++;
			
			// Per-frame alpha step: with frames = 30, a fade-in adds (0 - 1) / 30 each frame, so
			// the overlay clears after 30 frames; the sum is clamped to 0..1.
			float alpha = (destinationAlpha - originAlpha) / (float)frames;
			texture.color = new Color(1f, 1f, 1f, Mathf.Clamp01(texture.color.a + alpha));
			
			// Reaching either end of the range stops the fade, so a later FadeIn or FadeOut has to
			// restart it.
			if(texture.color.a <= 0f || texture.color.a >= 1f){
				onStart = false;
			}
		}
	}
	
	void FadeOut(){
		frameCount = 0;
		texture.color = new Color(1f, 1f, 1f, 0f);
		originAlpha = 0;
		destinationAlpha = 1;
		onStart = true;
	}
	
	void FadeIn(){
		frameCount = 0;
		texture.color = new Color(1f, 1f, 1f, 1f);
		originAlpha = 1;
		destinationAlpha = 0;
		onStart = true;
	}
	
}
