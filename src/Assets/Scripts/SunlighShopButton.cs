/*
 * Forwards a press as OnMouseDown and a leave or click as OnMouseUp to the sunlight object.
 */
using UnityEngine;

public class SunlighShopButton : MonoBehaviour
{
	public GameObject sunlight;

	private void OnMousePressed()
	{
		this.sunlight.SendMessage("OnMouseDown");
	}

	private void OnMouseOut()
	{
		this.sunlight.SendMessage("OnMouseUp");
	}

	private void OnMouseClick()
	{
		this.sunlight.SendMessage("OnMouseUp");
	}
}
