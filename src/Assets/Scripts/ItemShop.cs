using UnityEngine;

[ExecuteInEditMode]
public class ItemShop : MonoBehaviour
{
	public GUISkin guiSkin;

	private void OnGUI()
	{
		GUITexture component = base.gameObject.GetComponent<GUITexture>();
	}
}
