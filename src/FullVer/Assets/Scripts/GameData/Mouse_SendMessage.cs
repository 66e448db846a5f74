/*
 * Forwards the jyOnMouseDown or jyOnMouseUp callback, chosen by mouseEvent, to receiver as the
 * message named in message. When param is non-empty it is passed as a string argument, and
 * DontRequireReceiver avoids an error if no handler exists.
 */
using UnityEngine;

public class Mouse_SendMessage : MonoBehaviour
{
	public enum MouseEvent
	{
		MOUSEDOWN,
		MOUSEUP,
	}
	
	public MouseEvent mouseEvent;
	
	public GameObject receiver;
	public string message = string.Empty;
	public string param = string.Empty;
	
	private void jyOnMouseDown(Vector3 pos)
	{
		if(mouseEvent == MouseEvent.MOUSEDOWN)
		{
			sendMessage();
		}
	}
	
	private void jyOnMouseUp(Vector3 pos)
	{
		if(mouseEvent == MouseEvent.MOUSEUP)
		{
			sendMessage();
		}		
	}
	
	private void sendMessage()
	{
		if(param.Equals(string.Empty))
		{
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}else
		{
			receiver.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
