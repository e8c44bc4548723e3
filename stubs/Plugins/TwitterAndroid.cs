// Stand-in for the Twitter plug-in for Android (its static API): no network. init answers at once with
// twitterInitializedEvent; showLoginDialog logs a stand-in user in and answers with loginDidSucceedEvent;
// postUpdate / postUpdateWithImage keep the post and answer with requestSucceededEvent. The answers come during
// the call, after which SocialNetworkManager (which subscribes before init) reacts.
using System;
using System.Collections.Generic;

public class TwitterAndroid {
	private const string StandInUser = "standin_player";

	// Test-only: the posts sent, in order, and for each the image sent with it (null for a text-only post).
	public static readonly List<string> Posts = new List<string>();
	public static readonly List<byte[]> PostImages = new List<byte[]>();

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
		Posts.Add(update);
		PostImages.Add(null);
		Console.WriteLine("TwitterAndroid: postUpdate \"" + update + "\"");
		TwitterAndroidManager.RaiseRequestSucceeded(update);
	}

	public static void postUpdateWithImage(string update, byte[] image) {
		Posts.Add(update);
		PostImages.Add(image);
		Console.WriteLine("TwitterAndroid: postUpdateWithImage \"" + update + "\" (" + (image == null ? 0 : image.Length) + " bytes)");
		TwitterAndroidManager.RaiseRequestSucceeded(update);
	}
}
