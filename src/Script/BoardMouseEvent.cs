/*
 * Receives Unity mouse down, drag and up events, each with an empty handler body.
 */
using UnityEngine;

public class BoardMouseEvent : MonoBehaviour 
{
	private void OnMouseDown()
	{
	}
		
	private void OnMouseDrag()
	{
		
	}
	
	private void OnMouseUp()
	{
	}
}
