// Stand-in for the Google Play in-app billing plug-in's manager component, which relays the store's answers as
// static events. IABAndroid puts one on a kept object named "IABAndroidManager" (or uses the one the scene has)
// and it delivers the queued answers in its next Update. The public Raise* methods are test-only: nothing in the
// game or the host calls them; they are the only way a paid purchase can be reported.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour {
	private const string ObjectName = "IABAndroidManager";

	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static event Action<string, string> purchaseFailedEvent;
	public static event Action<string, string> purchaseCancelledEvent;

	private readonly List<Action> answers = new List<Action>();

	// Queues an answer of the store for the next frame.
	internal static void Answer(Action answer) {
		GameObject go = GameObject.Find(ObjectName);
		IABAndroidManager manager = go != null ? go.GetComponent<IABAndroidManager>() : null;
		if (manager == null) {
			go = new GameObject(ObjectName);
			manager = go.AddComponent<IABAndroidManager>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		manager.answers.Add(answer);
	}

	void Update() {
		if (answers.Count == 0) {
			return;
		}
		Action[] due = answers.ToArray();
		answers.Clear();
		foreach (Action answer in due) {
			answer();
		}
	}

	internal static void RaiseBillingSupported(bool supported) {
		Console.WriteLine("IABAndroidManager: billingSupportedEvent " + supported);
		if (billingSupportedEvent != null) {
			billingSupportedEvent(supported);
		}
	}

	internal static void RaisePurchaseFailed(string productId, string error) {
		Console.WriteLine("IABAndroidManager: purchaseFailedEvent " + productId + " (" + error + ")");
		if (purchaseFailedEvent != null) {
			purchaseFailedEvent(productId, error);
		}
	}

	// Test-only: reports a paid purchase of productId.
	public static void RaisePurchaseSucceeded(string productId, string payload) {
		Console.WriteLine("IABAndroidManager: purchaseSucceededEvent " + productId + " (raised by a test)");
		if (purchaseSucceededEvent != null) {
			purchaseSucceededEvent(productId, payload);
		}
	}

	// Test-only: reports a purchase whose signature checked out; the table holds "signedData" and "signature".
	public static void RaisePurchaseSignatureVerified(Hashtable table) {
		Console.WriteLine("IABAndroidManager: purchaseSignatureVerifiedEvent (raised by a test)");
		if (purchaseSignatureVerifiedEvent != null) {
			purchaseSignatureVerifiedEvent(table);
		}
	}

	// Test-only: reports that the player cancelled the purchase of productId.
	public static void RaisePurchaseCancelled(string productId, string payload) {
		Console.WriteLine("IABAndroidManager: purchaseCancelledEvent " + productId + " (raised by a test)");
		if (purchaseCancelledEvent != null) {
			purchaseCancelledEvent(productId, payload);
		}
	}
}
