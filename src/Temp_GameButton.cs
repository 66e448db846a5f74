/*
 * Loads the scene named Temp_Loading when LoadLevel is called.
 */
using UnityEngine;

public class Temp_GameButton : MonoBehaviour {

	public void LoadLevel () {
		Application.LoadLevel ("Temp_Loading");
	}
}
