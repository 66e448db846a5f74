/*
 * On mouse down, looks up the GameManager component on the object tagged GameManager.
 */
using UnityEngine;

public class OnMouseDown_Pause : MonoBehaviour {
	
	public void OnMouseDown()
	{
		GameManager gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	
	}

}
