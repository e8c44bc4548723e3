// Stand-in for the Flurry analytics plug-in for Android (its static API): nothing is sent; each call prints one line.
using System;
using System.Collections.Generic;

public class FlurryAndroid {
	public static void onStartSession(string apiKey) {
		Console.WriteLine("FlurryAndroid: onStartSession");
	}

	public static void onEndSession() {
		Console.WriteLine("FlurryAndroid: onEndSession");
	}

	public static void logEvent(string eventName) {
		Console.WriteLine("FlurryAndroid: logEvent " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters) {
		List<string> pairs = new List<string>();
		if (parameters != null) {
			foreach (KeyValuePair<string, string> pair in parameters) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
		}
		Console.WriteLine("FlurryAndroid: logEvent " + eventName + " {" + string.Join(", ", pairs) + "}");
	}
}
