/*
 * On click, opens the GameManager pause menu and deactivates this button's own hierarchy.
 */
using UnityEngine;

public class Button_Pause : MonoBehaviour {

	
	void OnMouseClick()
	{
		GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowPauseMenu",true);
		gameObject.SetActiveRecursively(false);
	}
}
