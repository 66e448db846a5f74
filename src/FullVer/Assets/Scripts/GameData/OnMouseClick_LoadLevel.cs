/*
 * On click, asks the WindowManager object to load the configured level.
 */
using UnityEngine;

public class OnMouseClick_LoadLevel : MonoBehaviour
{
	public string level;
	
	private void OnMouseClick()
	{
		GameObject loadObject = GameObject.FindGameObjectWithTag("WindowManager");
		loadObject.SendMessage("LoadLevel", level);
		
	}
}
