/*
 * Reads iChapterIndex from the window data returned by WindowManager.Peek and sends
 * InitChapterIndex with it to every GameObject in the scene; objects without that method are
 * skipped silently.
 */
using System;
using UnityEngine;

public class Initializer_LevelSelection : MonoBehaviour
{
	private void Start()
	{
		WindowData windowData = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
		this.broadcastMessageAll("InitChapterIndex", (int)windowData.GetValue("iChapterIndex"));
	}

	private void broadcastMessageAll(string msg, object param)
	{
		GameObject[] gameObjects = (GameObject[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
		for (int i = 0; i < gameObjects.Length; i++)
		{
			gameObjects[i].SendMessage(msg, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
