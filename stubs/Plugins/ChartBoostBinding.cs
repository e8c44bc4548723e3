// Stand-in for the Chartboost ads plug-in's binding (its static API): no ads. init prints one line.
using System;

public class ChartBoostBinding {
	public static void init(string appId, string appSignature) {
		Console.WriteLine("ChartBoostBinding: init " + appId);
	}
}
