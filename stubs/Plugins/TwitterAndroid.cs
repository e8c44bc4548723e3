// Stand-in for the Twitter plug-in for Android (its static API): no network. init answers at once with
// twitterInitializedEvent; showLoginDialog logs a stand-in user in and answers with loginDidSucceedEvent;
// postUpdate / postUpdateWithImage print the post and answer with requestSucceededEvent. The answers come during
// the call, after which SocialNetworkManager (which subscribes before init) reacts.
using System;

public class TwitterAndroid {
	private const string StandInUser = "standin_player";

	private static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret) {
		Console.WriteLine("TwitterAndroid: init");
		TwitterAndroidManager.RaiseTwitterInitialized();
	}

	public static bool isLoggedIn() {
		Console.WriteLine("TwitterAndroid: isLoggedIn -> " + loggedIn);
		return loggedIn;
	}

	public static void showLoginDialog() {
		loggedIn = true;
		Console.WriteLine("TwitterAndroid: showLoginDialog (logged in as " + StandInUser + ")");
		TwitterAndroidManager.RaiseLoginDidSucceed(StandInUser);
	}

	public static void logout() {
		loggedIn = false;
		Console.WriteLine("TwitterAndroid: logout");
	}

	public static void postUpdate(string update) {
		Console.WriteLine("TwitterAndroid: postUpdate \"" + update + "\"");
		TwitterAndroidManager.RaiseRequestSucceeded(update);
	}

	public static void postUpdateWithImage(string update, byte[] image) {
		Console.WriteLine("TwitterAndroid: postUpdateWithImage \"" + update + "\" (" + (image == null ? 0 : image.Length) + " bytes)");
		TwitterAndroidManager.RaiseRequestSucceeded(update);
	}
}
