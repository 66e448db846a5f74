/*
 * Shows its effect while pressed and hides it on leave or click; a click also sends Purchase with
 * its index to parentObj.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public GameObject effect;

	public GameObject parentObj;

	public int index;

	private void OnMousePressed()
	{
		this.effect.SetActiveRecursively(true);
	}

	private void OnMouseOut()
	{
		this.effect.SetActiveRecursively(false);
	}

	private void OnMouseClick()
	{
		this.effect.SetActiveRecursively(false);
		this.parentObj.SendMessage("Purchase", this.index);
	}
}
