/*
 * Each mouse down flips this object's renderer between shown and hidden.
 */
using UnityEngine;

public class OnMouseDown_Renderer : MonoBehaviour 
{
	public void OnMouseDown()
	{
		renderer.enabled = !renderer.enabled;	
	}
}
