// Stand-in for the Etcetera plug-in for Android (its static API): toasts, the gallery save, the e-mail composer,
// the review prompt, the web view and the progress dialog. Nothing is shown: each call prints one line and is
// kept in the public lists and fields below (test-only) for a test to read.
using System;
using System.Collections.Generic;

public class EtceteraAndroid {
	// Test-only: what the game was given to show or send, in order.
	public static readonly List<string> Toasts = new List<string>();
	public static readonly List<string> SavedImagePaths = new List<string>();
	public static readonly List<string[]> Emails = new List<string[]>();        // { toAddress, subject, text }
	public static readonly List<string[]> ReviewPrompts = new List<string[]>(); // { title, message, packageName }
	public static readonly List<string> WebViewUrls = new List<string>();
	public static bool ProgressDialogShown;
	public static string ProgressDialogMessage;

	public static void showToast(string text, bool useShortDuration) {
		Toasts.Add(text);
		Console.WriteLine("EtceteraAndroid: toast \"" + text + "\"" + (useShortDuration ? " (short)" : ""));
	}

	public static void saveImageToGallery(string pathToPhoto, string title) {
		SavedImagePaths.Add(pathToPhoto);
		Console.WriteLine("EtceteraAndroid: saveImageToGallery " + pathToPhoto + " \"" + title + "\"");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) {
		Emails.Add(new string[] { toAddress, subject, text });
		Console.WriteLine("EtceteraAndroid: showEmailComposer to " + toAddress + " \"" + subject + "\" ("
			+ (text == null ? 0 : text.Length) + " characters" + (isHTML ? ", HTML" : "") + ")");
	}

	public static void resetAskForReview() {
		Console.WriteLine("EtceteraAndroid: resetAskForReview");
	}

	public static void askForReviewNow(string title, string message, string packageName, bool isAmazonAppStore) {
		ReviewPrompts.Add(new string[] { title, message, packageName });
		Console.WriteLine("EtceteraAndroid: askForReviewNow \"" + title + "\" \"" + message + "\" " + packageName
			+ (isAmazonAppStore ? " (Amazon)" : ""));
	}

	public static void showWebView(string url) {
		WebViewUrls.Add(url);
		Console.WriteLine("EtceteraAndroid: showWebView " + url);
	}

	public static void showProgressDialog(string title, string message) {
		ProgressDialogShown = true;
		ProgressDialogMessage = message;
		Console.WriteLine("EtceteraAndroid: showProgressDialog \"" + title + "\" \"" + message + "\"");
	}

	public static void hideProgressDialog() {
		ProgressDialogShown = false;
		Console.WriteLine("EtceteraAndroid: hideProgressDialog");
	}
}
