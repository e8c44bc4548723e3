// Stand-in for the Google Play in-app billing plug-in (its static API): the store always answers UNPAID.
// init reports billing as supported and purchaseProduct answers with a failure, each answer coming a frame later
// through IABAndroidManager (as the device's answers do), so a listener subscribed right after the call hears it.
// Nothing here ever reports a paid purchase.
using System;
using UnityEngine;

public class IABAndroid {
	public static void init(string publicKey) {
		Console.WriteLine("IABAndroid: init (billing will be reported as supported)");
		IABAndroidManager.Answer(delegate { IABAndroidManager.RaiseBillingSupported(true); });
	}

	public static void purchaseProduct(string productId) {
		Console.WriteLine("IABAndroid: purchaseProduct " + productId + " (unpaid: the purchase will fail)");
		IABAndroidManager.Answer(delegate {
			IABAndroidManager.RaisePurchaseFailed(productId, "purchase not paid (billing stand-in)");
		});
	}
}
