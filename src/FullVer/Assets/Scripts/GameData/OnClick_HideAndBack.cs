/*
 * On click, registers itself as the LeftBottom receiver and plays both panels forward. When
 * OnLeftComplete arrives, it asks the WindowManager to go Back.
 */
using UnityEngine;

public class OnClick_HideAndBack : MonoBehaviour
{
	public GameObject left;
	public GameObject right;
	
	private void OnMouseClick()
	{		
		left.GetComponent<LeftBottom>().receiver = gameObject;
		
		left.SendMessage("PlayForward");
		right.SendMessage("PlayForward");
	}

	private void OnLeftComplete()
	{
		GameObject windowObject = GameObject.FindGameObjectWithTag("WindowManager");
		windowObject.SendMessage("Back");		
	}
}
