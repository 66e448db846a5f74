/*
 * On click, calls WindowManager.RemoveBehind with level, pops the current top window and sends it
 * back to LoadLevel.
 */
using UnityEngine;

public class OnClick_LoadLevelBehind : MonoBehaviour
{
	public string level;
	
	private void OnMouseClick()
	{
		WindowManager wm = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
		wm.RemoveBehind(level);
		WindowData curWindow = wm.Pop();
		wm.SendMessage("LoadLevel", curWindow);

	}
}
