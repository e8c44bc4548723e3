// Stand-in for the Swrve analytics / A-B testing SDK's component: nothing is sent. Each Swrve_* call prints one
// line; the events added are counted, and Swrve_PostEvents marks them all as sent.
// The A/B resources are fetched by AnalyticsManager itself (WWW), so they are not the component's business here.
using System;
using System.Globalization;
using UnityEngine;

public class SwrveComponent : MonoBehaviour {
	public int gameId;
	public string apiKey;
	public string abTestServer;

	// How many events have been added, and how many of them have been posted.
	private static int eventCount;
	private static int postedEventCount;

	private static void Record(string swrveEvent) {
		eventCount++;
		Console.WriteLine("SwrveComponent: " + swrveEvent);
	}

	public void Swrve_AddSessionStart() {
		Record("session_start");
	}

	public void Swrve_AddSessionEnd() {
		Record("session_end");
	}

	public void Swrve_PostEvents(string userId, int appVersion) {
		Console.WriteLine("SwrveComponent: post " + (eventCount - postedEventCount) + " events for user " + userId
			+ " (app version " + appVersion + ")");
		postedEventCount = eventCount;
	}

	public void Swrve_AddUserUpdateEvent(string attributesJson) {
		Record("user " + attributesJson);
	}

	public void Swrve_AddBuyInEvent(string paymentProvider, string rewardCurrency, int rewardAmount, float localCost, string localCurrency) {
		Record("buy_in " + paymentProvider + " " + rewardCurrency + " " + rewardAmount + " "
			+ localCost.ToString(CultureInfo.InvariantCulture) + " " + localCurrency);
	}

	public void Swrve_AddPurchaseItemEvent(string item, string currency, int cost, int quantity) {
		Record("purchase " + item + " " + currency + " " + cost + " " + quantity);
	}

	public void Swrve_AddNamedEvent(string name, string payloadJson) {
		Record("event " + name + " " + payloadJson);
	}
}
