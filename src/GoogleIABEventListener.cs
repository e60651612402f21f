using UnityEngine;
using System.Collections.Generic;

namespace Prime31 {

/// <summary>
/// Hears the billing plug-in's answers and hands them on: prices to PluginWrapper, owned products
/// to GameSave, and the result to whichever restore or purchase callback is waiting.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	public delegate void simpleBooleanMethod(bool success);

	public static simpleBooleanMethod RestorePurchaseCallback;
	public static simpleBooleanMethod IAPcallback;
	public static object TransactionDetail;
	public static bool isGoogleIABAvaliable = false;

	void OnEnable () {
		GoogleIAB.billingSupportedEvent += billingSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIAB.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIAB.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable () {
		GoogleIAB.billingSupportedEvent -= billingSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIAB.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void billingSupportedEvent () {
		isGoogleIABAvaliable = true;
	}

	void queryInventorySucceededEvent (Dictionary<string, string> prices, List<string> purchases) {
		foreach (KeyValuePair<string, string> price in prices) {
			PluginWrapper.Instance.LocalizedPriceList[price.Key] = price.Value;
		}
		PluginWrapper.localizedPriceInfoReceived = true;

		foreach (string productId in purchases) {
			Unlock (productId);
		}

		// The restore callback is used once.
		if (RestorePurchaseCallback != null) {
			RestorePurchaseCallback (true);
			RestorePurchaseCallback = null;
		}
	}

	void queryInventoryFailedEvent (string error) {
		Debug.Log ("queryInventoryFailedEvent: " + error);
		if (RestorePurchaseCallback != null) {
			RestorePurchaseCallback (false);
			RestorePurchaseCallback = null;
		}
	}

	void purchaseSucceededEvent (string productId) {
		Unlock (productId);
		TransactionDetail = productId;
		if (IAPcallback != null) IAPcallback (true);
	}

	void purchaseFailedEvent (string error) {
		Debug.Log ("purchaseFailedEvent: " + error);
		if (IAPcallback != null) IAPcallback (false);
	}

	/// <summary>
	/// Product ids are in theme order, so the theme number is the id's index plus 1.
	/// </summary>
	void Unlock (string productId) {
		GameSave.SetThemeAvailability (System.Array.IndexOf (PluginWrapper.Instance.ProductIds, productId) + 1);
		GameSave.IsInAppPurchased = true;
	}
}
}
