// Stand-in for the Twitter plug-in for Android's manager component, which relays the plug-in's answers as static
// events; TwitterAndroid raises them. loginDidFailEvent and requestFailedEvent are never raised: the stand-in's
// login and posts always succeed.
using System;
using UnityEngine;

public class TwitterAndroidManager : MonoBehaviour {
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
#pragma warning disable 0067
	public static event Action<string> loginDidFailEvent;
	public static event Action<string> requestFailedEvent;
#pragma warning restore 0067
	public static event Action<object> requestSucceededEvent;

	internal static void RaiseTwitterInitialized() {
		Console.WriteLine("TwitterAndroidManager: twitterInitializedEvent");
		if (twitterInitializedEvent != null) {
			twitterInitializedEvent();
		}
	}

	internal static void RaiseLoginDidSucceed(string userName) {
		Console.WriteLine("TwitterAndroidManager: loginDidSucceedEvent " + userName);
		if (loginDidSucceedEvent != null) {
			loginDidSucceedEvent(userName);
		}
	}

	internal static void RaiseRequestSucceeded(object response) {
		Console.WriteLine("TwitterAndroidManager: requestSucceededEvent");
		if (requestSucceededEvent != null) {
			requestSucceededEvent(response);
		}
	}
}
