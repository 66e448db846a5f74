/*
 * On pointer press, sends message with the press position to receiver, if one is set.
 */
using UnityEngine;

public class OnMouseDown_SendMessage : MonoBehaviour 
{
	public GameObject receiver;
	public string message = string.Empty;
	
	private void jyOnMouseDown(Vector3 pos)
	{
		if(receiver != null)
		{
			receiver.SendMessage(message, pos);	
		}
	}
}
