/*
 * On pointer release, asks the object tagged WindowManager to load levelName, ignoring a missing
 * handler.
 */
using UnityEngine;

public class OnMouseUp_LoadLevel : MonoBehaviour 
{
	public string levelName;
	
	private void jyOnMouseUp()
	{
		GameObject.FindGameObjectWithTag("WindowManager").SendMessage("LoadLevel", levelName, SendMessageOptions.DontRequireReceiver);
	}
}
