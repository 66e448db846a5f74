/*
 * Shows a chapter's story image scaled to the screen height and pans it from its left edge to its
 * right edge over duration seconds, then moves on. Releasing the mouse button skips straight to
 * the end. Awake pops this scene's own WindowData to read iChapter and choose the music and
 * texture. Start depends on the width that Awake computes to derive the pan speed.
 */
using UnityEngine;

public class StoryAni : MonoBehaviour  {

	private GUITexture sprite;
	public float duration;

	private float width;
	private float height;

	float posX1;
	float posX2;

	float deltaX;
	float timeSum = 0;


	private WindowManager windowManager;

	private bool onStart = true;

	

	void Awake () {
		sprite = gameObject.GetComponent<GUITexture>();


		windowManager = GameObject.FindGameObjectWithTag ("WindowManager").GetComponent<WindowManager>();
		WindowData selectWinData = windowManager.Pop ();
		int chapterIndex = (int)selectWinData.GetValue ("iChapter");
		AudioManager.instance.PlayBGM ("ch_" + chapterIndex);



		string texturePath = "Image/Story/story_0" + chapterIndex;
		Texture texture = (Texture)Resources.Load (texturePath, typeof(Texture));
		sprite.texture = texture;
		width = texture.width;
		height = texture.height;



		float scWidth = Screen.width;
		float scHeight = Screen.height;


		// The width is scaled so the height fills the screen. Example: a 2048x768 texture on a
		// 1280x720 screen gives resWidth 1920 and remainDist 640, so the inset widens the image
		// 640 pixels past the screen edge.
		float resWidth = scHeight * width / height;
		float remainDist = resWidth - scWidth;
		width = resWidth;
		height = scHeight;
		sprite.pixelInset = new Rect (0, 0, remainDist, 0);
	}

	void Start () {
		posX1 = 0;
		// With the numbers above, posX2 is -640; a duration of 8 gives deltaX of -80 pixels per
		// second, sliding the image left.
		posX2 = -width + Screen.width;

		deltaX = (posX2-posX1) / duration;
	}

	// Update is called once per frame
	void Update () {
		if( onStart ) {

			float deltaTime = Time.deltaTime;

			timeSum += deltaTime;
			sprite.pixelInset = new Rect ( sprite.pixelInset.x + deltaX * deltaTime, sprite.pixelInset.y, sprite.pixelInset.width, sprite.pixelInset.height);

			if( timeSum >= duration ) {
				onStart = false;

				// Pops the entry now on top and passes it to LoadLevel, which pushes it again and
				// loads its level.
				WindowData selectWinData = windowManager.Pop ();
				windowManager.SendMessage( "LoadLevel", selectWinData );
			}
		}

		// Each exit clears onStart first, so the timer and a click in the same frame cannot both
		// start a load.
		if( onStart && Input.GetMouseButtonUp(0) ) {
			onStart = false;
			WindowData selectWinData = windowManager.Pop ();
			windowManager.SendMessage( "LoadLevel", selectWinData );
		}
	}
}
