// The scene "SunlightShop", as its .unity file would build it: the shop with five products, its items, the sunlight label, back.
using UnityEngine;

public static partial class Scenes
{
	static void SunlightShop()
	{
		Kit.MainCamera(3.2f);
		GameObject root = Kit.Obj("SunlightShop", null, typeof(SunlightShop));
		SunlightShop shop = root.GetComponent<SunlightShop>();
		// Five product IDs, five prices, five items and the five-slot priceLabels array all share
		// index i, so their counts must stay equal.
		shop.googlePlayProductIDList = new string[] { "sunlight_100", "sunlight_225", "sunlight_625", "sunlight_1350", "sunlight_3000" };
		shop.okDialogPrefab = Kit.DialogOK();
		shop.yesNoDialogPrefab = Kit.DialogYesNo();
		shop.failTextKey = "sunlightshop_fail";
		shop.priceLabels = new TextMesh[5];
		string[] prices = { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" };
		for (int i = 0; i < 5; i++) {
			// Items step 0.18 of the screen width from 0.14, so i = 0 sits at 0.14 and i = 4 at
			// 0.86.
			float vx = 0.14f + 0.18f * i;
			GUITexture item = Kit.Texture("Item" + i, root.transform, vx, 0.5f, 1f, 150f, 200f, "Image/Shop/item_" + i.ToString("D2"));
			ShopItem shopItem = item.gameObject.AddComponent<ShopItem>();
			shopItem.parentObj = root;
			shopItem.index = i;
			item.gameObject.AddComponent<TouchButton>();
			// The glow is a child of the item, on layer 2 so touches reach the item under it, and
			// it starts inactive.
			GUITexture effect = Kit.Texture("Effect", item.transform, vx, 0.5f, 2f, 170f, 220f, "Image/Shop/item_effect");
			effect.gameObject.layer = 2;
			effect.gameObject.active = false;
			shopItem.effect = effect.gameObject;
			// The price is a world-space TextMesh. With orthographic size 3.2, the 960 x 640
			// screen spans 9.6 by 6.4 units, so (vx - 0.5) * 9.6 puts it under its item (vx 0.14
			// gives x -3.456), and y -1.28 is viewport 0.3.
			shop.priceLabels[i] = Kit.Obj("Price" + i, null, new Vector3((vx - 0.5f) * 9.6f, -1.28f, 0f), typeof(TextMesh)).GetComponent<TextMesh>();
			shop.priceLabels[i].text = prices[i];
		}
		shop.sunlightLabel = Kit.Text("Sunlight", root.transform, 0.85f, 0.9f, 1f, "", null);
		shop.sunlightLabel.gameObject.AddComponent<SunlightLabel>();
		// The full-screen progress cover sits at z 15, over the items at z 1, and starts hidden.
		shop.progressPanel = Kit.Texture("Progress", root.transform, 0.5f, 0.5f, 15f, Kit.ScreenWidth, Kit.ScreenHeight, "Image/Shop/progress").gameObject;
		shop.progressPanel.active = false;
		GUITexture back = Kit.Texture("Back", root.transform, 0.08f, 0.1f, 1f, 100f, 80f, "Image/Shop/back");
		back.gameObject.AddComponent<TouchButton>();
		back.gameObject.AddComponent<OnMouseClick_Back>();
	}
}
