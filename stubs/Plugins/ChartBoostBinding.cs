// Stand-in for the Chartboost ads plug-in's binding (its static API): no ads. init prints one line and keeps
// the app id (test-only) for a test to read.
using System;

public class ChartBoostBinding {
	// Test-only: the app id given to init (null until then).
	public static string AppId;

	public static void init(string appId, string appSignature) {
		AppId = appId;
		Console.WriteLine("ChartBoostBinding: init " + appId);
	}
}
