/*
 * Loads the Setting scene when the object is pressed.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
	private void OnMouseDown()
	{
		Application.LoadLevel("Setting");
	}
}
