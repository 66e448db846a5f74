/*
 * Relays jyOnMouseDown, jyOnMouseUp and jyOnMouseDrag to receiver as OnMouseDown, OnMouseUp and
 * OnMouseDrag, ignoring receivers without them.
 */
using UnityEngine;

public class MouseEvent : MonoBehaviour
{
	public GameObject receiver;

	private void jyOnMouseDown()
	{
		this.receiver.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
	}

	private void jyOnMouseUp()
	{
		this.receiver.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
	}

	private void jyOnMouseDrag()
	{
		this.receiver.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
	}
}
