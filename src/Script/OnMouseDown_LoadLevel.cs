/*
 * On pointer press, asks the object tagged WindowManager to load levelName; a missing handler is
 * ignored.
 */
using UnityEngine;

public class OnMouseDown_LoadLevel : MonoBehaviour
{
	public string levelName;
	
	private void jyOnMouseDown(Vector3 pos)
	{
		GameObject.FindGameObjectWithTag("WindowManager").SendMessage("LoadLevel", levelName, SendMessageOptions.DontRequireReceiver);
		
	}

}
