/*
 * On click, registers itself as the LeftBottom receiver and plays both panels forward. When
 * OnLeftComplete arrives, it asks the WindowManager to load the configured level.
 */
using UnityEngine;

public class OnClick_HideAndLoadLevel : MonoBehaviour
{
	public GameObject left;
	public GameObject right;
	
	public string level = string.Empty;
	
	private void OnMouseClick()
	{		
		left.GetComponent<LeftBottom>().receiver = gameObject;
		
		left.SendMessage("PlayForward");
		right.SendMessage("PlayForward");
	}
	
	private void OnLeftComplete()
	{
		GameObject windowObject = GameObject.FindGameObjectWithTag("WindowManager");
		windowObject.SendMessage("LoadLevel", level);
	}
}
