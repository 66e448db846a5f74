/*
 * Relays an OnAnimationComplete callback to receiver as the configured message, without requiring
 * a handler.
 */
using UnityEngine;

public class OnAnimationComplete_SendMessage : MonoBehaviour
{
	public GameObject receiver;
	public string message;
	
	private void OnAnimationComplete()
	{
		receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
