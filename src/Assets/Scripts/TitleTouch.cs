/*
 * On jyOnMouseUp, asks the WindowManager to load the MainMenu window.
 */
using UnityEngine;

public class TitleTouch : MonoBehaviour
{
	public void jyOnMouseUp()
	{
		GameObject.FindGameObjectWithTag("WindowManager").SendMessage("LoadLevel", "MainMenu");
	}
}
