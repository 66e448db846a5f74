/*
 * Runs in edit mode too; each OnGUI pass only reads this object's GUITexture component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ItemShop : MonoBehaviour
{
	public GUISkin guiSkin;

	private void OnGUI()
	{
		GUITexture texture = base.gameObject.GetComponent<GUITexture>();
	}
}
