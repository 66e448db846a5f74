/*
 * On mouse down, finds the GameManager by tag and hides its pause menu.
 */
using UnityEngine;

public class OnMouseDown_Continue : MonoBehaviour {

	
	public void OnMouseDown()
	{
		GameManager gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

		gameManager.ShowPauseMenu(false);
	}

}
