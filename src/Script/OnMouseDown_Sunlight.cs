/*
 * Shows the effect object while the mouse is held down and hides it on release.
 */
using UnityEngine;

public class OnMouseDown_Sunlight : MonoBehaviour 
{
	public GameObject effect;
	
	private void OnMouseDown()
	{
		effect.SetActiveRecursively(true);
	}
	
	private void OnMouseUp()
	{
		effect.SetActiveRecursively(false);
	}
}
