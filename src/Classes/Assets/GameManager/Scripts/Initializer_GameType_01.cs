/*
 * At scene start, reads the chapter index, level index and saved best time for the current level
 * from the top WindowManager entry, then sends each value to every GameObject in the scene.
 */
using UnityEngine;

public class Initializer_GameType_01 : MonoBehaviour {
	
	void Start () {
		WindowData window = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		broadcastMessageAll("InitChapterIndex",window.GetValue("iChapterIndex"));
		broadcastMessageAll("InitLevelIndex",window.GetValue("iLevelIndex"));

		broadcastBestTime();
	}
	void broadcastMessageAll(string msg, object param)
	{
		GameObject[] gameObjects = (GameObject[])FindSceneObjectsOfType(typeof(GameObject));
		foreach(GameObject gameObj  in gameObjects)
			gameObj.SendMessage(msg,param,SendMessageOptions.DontRequireReceiver);
	}
	
	void broadcastBestTime()
	{
		WindowData window = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		LevelData levelData = (LevelData)window.GetValue("LevelData");
		string mapPath = levelData.mapPath;
		// The best time is looked up by the level's map path, as GameManager.Awake also does.
		int bestTime = PreferencesManager.GetBestTime(mapPath);
		broadcastMessageAll("InitBestTime",bestTime);
	}
}
