// Stand-in for the Android in-app billing plugin (IABAndroid; the real plugin is not available here): no store,
// every purchase is answered unpaid by the message "PurchaseFail" to the scene's objects, as the plugin answers by message;
// StoreKitProduct, the iOS store's product type that the shop declares, is an empty stand-in.
using UnityEngine;

public static class IABAndroid
{
	internal static bool answerPaidForTests;	// internal, seen by the tests only (InternalsVisibleTo): only a test sets it: purchases are then answered "PurchaseSuccess"

	/// <summary>
	/// The key is ignored; no billing service starts here.
	/// </summary>
	public static void init(string publicKey) { }

	public static void purchaseProduct(string productId)
	{
		string answer = answerPaidForTests ? "PurchaseSuccess" : "PurchaseFail";
		Debug.Log("IABAndroid: purchase of " + productId + " answered " + answer);
		foreach (GameObject g in Object.FindSceneObjectsOfType(typeof(GameObject)))
			if (g != null) g.SendMessage(answer, SendMessageOptions.DontRequireReceiver);
	}

	public static void stopBillingService() { }
}

public class StoreKitProduct { }
