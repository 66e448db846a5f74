/*
 * Handles mouse down with an empty body, so a click changes nothing.
 */
using UnityEngine;

public class OnMouseDown_DismissSelf : MonoBehaviour 
{
	
	public void OnMouseDown()
	{
	}
}
