/*
 * Passes on an animation-complete callback by sending the configured message name to receiver.
 */
using UnityEngine;

public class OnCompleteAnimation_SendMessage : MonoBehaviour {

	public GameObject receiver;
	public string message;
	
	private void OnCompleteAnimation()
	{
		receiver.SendMessage(message);
	}
}
