/*
 * Sends Back to the WindowManager on click, and on Android also when Escape, the hardware back
 * button, is released.
 */
using UnityEngine;

public class OnMouseClick_Back : MonoBehaviour
{
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    if(Input.GetKeyUp(KeyCode.Escape))
        	{
				OnMouseClick();
				return;
        	}
		}
	}
	
	private void OnMouseClick()
	{
		GameObject loadObject = GameObject.FindGameObjectWithTag("WindowManager");
		loadObject.SendMessage("Back");
	}
}
