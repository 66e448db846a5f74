/*
 * Runs the in-game sunlight shop through Android in-app billing. Start sets the background to
 * chapter 1, shows the saved balance, gives each price label its localized key and starts billing
 * with the public key. Purchase opens a yes/no dialog, and its Yes callback records the amount for
 * the chosen pack and asks billing for the product at that index. purchaseIndex and
 * purchaseSunlight carry the choice from the dialog to the result handlers, which hide the
 * progress panel; success adds the stored amount to the saved balance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SunlightShop : MonoBehaviour {
	public string tstoreAppID;
	public string goolePublicKey;
		
	List<StoreKitProduct> appStoreProducts;
	
	public string[] appStoreProductIDList;
	public string[] googlePlayProductIDList;
	public string[] tstoreProductIDList;
	
	public GameObject okDialogPrefab;
	public GameObject yesNoDialogPrefab;
	public TextMesh[] priceLabels;
	
	public string successTextKey;
	public string failTextKey;
	
	public GUIText sunlightLabel;
	
	int purchaseSunlight;
	int purchaseIndex;
	
	public GameObject progressPanel;

	void Start () {
		// ¹è°æÀ» 1Ã© ¹è°æÀ¸·Î Àç¼³Á¤
		GameObject.FindGameObjectWithTag ("Background").SendMessage ("ChangeChapter", 1);
		
		sunlightLabel.text = PreferencesManager.GetSunlight().ToString();
		DisplayPriceLabels ();
		
		IABAndroid.init (goolePublicKey);
	}
	
	void InitIAP () {
		
		
	}
	
	public static void InitIAPStaticCall(string appID, string productID) {
		
	}
	
	/// <summary>
	/// An index past the product list opens no dialog; index 3 asks for the key
	/// tstore_purchase_confirm_03.
	/// </summary>
	IEnumerator Purchase (int index) {
		if (googlePlayProductIDList != null && index < googlePlayProductIDList.Length) {
			purchaseIndex = index;
			
			GameObject dialogObj = (GameObject) GameObject.Instantiate(yesNoDialogPrefab);
			Dialog_YesNo dialog = dialogObj.GetComponent<Dialog_YesNo>();
			dialog.localText = "tstore_purchase_confirm_" + index.ToString ("D2");
			dialog.receiver = this.gameObject;
			dialog.yesFunctionName = "OnTStorePurchaseYes";
			dialog.noFunctionName = "OnTStorePurchaseNo";
			
			dialogObj.SetActiveRecursively(true);
		}
		
		yield return new WaitForSeconds(0f);
	}
	
	void OnTStorePurchaseYes () {
		progressPanel.SetActiveRecursively (true);
		
		// The amount is fixed at confirmation, so a later success credits the pack that was
		// chosen.
		purchaseSunlight = GetSunlight (purchaseIndex);
		
		IABAndroid.purchaseProduct(googlePlayProductIDList[purchaseIndex]);
	}
	
	void OnTStorePurchaseNo () {
	}
	
	void ShowDialog (string text) {
		GameObject dialogObj = (GameObject) GameObject.Instantiate(okDialogPrefab);
		Dialog_OK dialog = dialogObj.GetComponent<Dialog_OK>();
		dialog.localText = text;
		
		dialogObj.SetActiveRecursively(true);
	}
	
	void PurchaseCancel () {
		progressPanel.SetActiveRecursively (false);
	}
	
	void PurchaseFail () {
		progressPanel.SetActiveRecursively (false);
		
		ShowDialog (failTextKey);
	}
	
	void PurchaseSuccess () {
		// A balance of 40 plus pack index 1 saves 265.
		int sunlight = PreferencesManager.GetSunlight () + purchaseSunlight;
		PreferencesManager.SetSunlight (sunlight);
		
		progressPanel.SetActiveRecursively (false);
		
		sunlightLabel.gameObject.SendMessage ("ShowContinueNumber", sunlight);
	}
	
	/// <summary>
	/// Indices 0 to 4 map to pack sizes; any other index yields 0, so its success adds nothing.
	/// </summary>
	int GetSunlight (int index) {
		if (index == 0) {
			return 100;
		}
		else if (index == 1) {
			return 225;
		}
		else if (index == 2) {
			return 625;
		}
		else if (index == 3) {
			return 1350;
		}
		else if (index == 4) {
			return 3000;
		}
		
		return 0;
	}
	
	void DisplayPriceLabels () {
		for (int i = 0; i < priceLabels.Length; i++) {
			// Labels without a SetKey receiver are skipped; label 0 gets sunlightshop_dollar_00.
			priceLabels[i].SendMessage ("SetKey", "sunlightshop_dollar_" + i.ToString ("D2"), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnApplicationQuit ()
	{
		IABAndroid.stopBillingService();
	}
}
