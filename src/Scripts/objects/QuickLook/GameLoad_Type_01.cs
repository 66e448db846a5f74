/*
 * Serves as the loading screen for a level. Awake peeks the WindowData that opened this scene and
 * reads sMapPath, iChapterIndex and iLevelIndex from it. It then parses the map and fills the
 * loading image and texts from it. Start runs after that and moves on. If parsing produced a
 * WindowData, that entry goes to WindowManager.LoadLevel, which pushes it and loads the game
 * scene, so the texts stay visible during the fade.
 */
using UnityEngine;

public class GameLoad_Type_01 : MonoBehaviour {
	
	LevelData levelData;
	WindowData winData;

	public GameObject loadingImg;

	public GameObject loadingText01;
	public GameObject loadingText02;
	public GameObject loadingText03;

	// Use this for initialization
	void Awake() {
		WindowData selectWinData = GameObject.FindGameObjectWithTag ("WindowManager").GetComponent<WindowManager>().Peek();
		
		string filename = (string)selectWinData.GetValue ("sMapPath");
		int chapterIndex = (int)selectWinData.GetValue ("iChapterIndex");
		int levelIndex = (int)selectWinData.GetValue ("iLevelIndex");
		
		levelData = new LevelData (filename, chapterIndex, levelIndex);
		winData = levelData.LoadLevel ();

		// show loading comment 
		ShowLoadingComment ();
	}

	void Start () {
		if( winData != null ) {
			GameObject.FindGameObjectWithTag ("WindowManager").SendMessage("LoadLevel", winData);
		} else {
			// If the map is missing, the first Pop drops this scene's entry and the second takes
			// the one beneath. LoadLevel then pushes that entry back and loads it, returning to
			// the screen that opened the loading scene.
			GameObject.FindGameObjectWithTag ("WindowManager").GetComponent<WindowManager> ().Pop ();
			winData = GameObject.FindGameObjectWithTag ("WindowManager").GetComponent<WindowManager> ().Pop ();
			GameObject.FindGameObjectWithTag ("WindowManager").GetComponent<WindowManager> ().LoadLevel (winData);
		}
	}

	private void ShowLoadingComment() {
		if (!levelData.loadingImg.Equals (string.Empty)) {
			loadingImg.SendMessage ("SetLoadingImg", levelData.loadingImg);
		}
		if (!levelData.loadingText01.Equals (string.Empty)) {
			loadingText01.SendMessage ("SetKey", levelData.loadingText01);
		}
		if (!levelData.loadingText02.Equals (string.Empty)) {
			loadingText02.SendMessage ("SetKey", levelData.loadingText02);
		}
		if (!levelData.loadingText03.Equals (string.Empty)) {
			loadingText03.SendMessage ("SetKey", levelData.loadingText03);
		}
	}
}
