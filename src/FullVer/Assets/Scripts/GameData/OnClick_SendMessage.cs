/*
 * On click, sends message to receiver, which is not required to have a handler.
 */
using UnityEngine;

public class OnClick_SendMessage : MonoBehaviour {

	public GameObject receiver;
	public string message;
	
	private void OnMouseClick()
	{
		receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

}
