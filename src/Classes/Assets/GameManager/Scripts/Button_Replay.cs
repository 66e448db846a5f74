/*
 * On click, pops the top WindowManager entry and passes it to WindowManager's LoadLevel.
 */
using UnityEngine;

public class Button_Replay : MonoBehaviour {
	
	void OnMouseClick()
	{
		WindowManager wm = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
		wm.SendMessage("LoadLevel",wm.Pop());
	}
}
