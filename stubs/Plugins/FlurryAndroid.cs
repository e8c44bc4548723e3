// Stand-in for the Flurry analytics plug-in for Android (its static API): nothing is sent; each call prints one
// line and the session state and logged events are kept below (test-only) for a test to read.
using System;
using System.Collections.Generic;

public class FlurryAndroid {
	// Test-only: whether a session is open, and the events logged, in order, each with its parameters (null if none).
	public static bool SessionStarted;
	public static readonly List<string> Events = new List<string>();
	public static readonly List<Dictionary<string, string>> EventParameters = new List<Dictionary<string, string>>();

	public static void onStartSession(string apiKey) {
		SessionStarted = true;
		Console.WriteLine("FlurryAndroid: onStartSession");
	}

	public static void onEndSession() {
		SessionStarted = false;
		Console.WriteLine("FlurryAndroid: onEndSession");
	}

	public static void logEvent(string eventName) {
		Events.Add(eventName);
		EventParameters.Add(null);
		Console.WriteLine("FlurryAndroid: logEvent " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters) {
		Events.Add(eventName);
		EventParameters.Add(parameters == null ? null : new Dictionary<string, string>(parameters));
		List<string> pairs = new List<string>();
		if (parameters != null) {
			foreach (KeyValuePair<string, string> pair in parameters) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
		}
		Console.WriteLine("FlurryAndroid: logEvent " + eventName + " {" + string.Join(", ", pairs) + "}");
	}
}
