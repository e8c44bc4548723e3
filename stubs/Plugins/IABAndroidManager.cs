// Stand-in for the Google Play in-app billing plug-in's manager component, which relays the store's answers as
// static events. IABAndroid puts one on a kept object named "IABAndroidManager" (or uses the one the scene has)
// and it delivers the queued answers in its next Update. The purchase's success, verification and cancellation are
// never raised: the stand-in's store answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour {
	private const string ObjectName = "IABAndroidManager";

	public static event Action<bool> billingSupportedEvent;
#pragma warning disable 0067
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static event Action<string, string> purchaseCancelledEvent;
#pragma warning restore 0067
	public static event Action<string, string> purchaseFailedEvent;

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
}
