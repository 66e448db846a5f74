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
		GameObject[] array = (GameObject[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
		GameObject[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			GameObject gameObject = array2[i];
			gameObject.SendMessage(msg, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
