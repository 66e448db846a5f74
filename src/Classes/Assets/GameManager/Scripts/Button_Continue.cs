/*
 * On click, asks the tagged GameManager object to hide its pause menu.
 */
using UnityEngine;

public class Button_Continue : MonoBehaviour {
	
	void OnMouseClick()
	{
		GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowPauseMenu",false);
	}
}
