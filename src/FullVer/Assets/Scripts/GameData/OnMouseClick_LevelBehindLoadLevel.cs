/*
 * On click, calls RemoveBehind with "LevelSelection" on the WindowManager, then asks it to load
 * level.
 */
using UnityEngine;

public class OnMouseClick_LevelBehindLoadLevel : MonoBehaviour
{
	public string level;
	
	private void OnMouseClick()
	{
		WindowManager wm = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
		wm.RemoveBehind("LevelSelection");
		wm.SendMessage("LoadLevel", level);
	}
}
