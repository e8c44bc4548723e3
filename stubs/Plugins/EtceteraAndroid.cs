// Stand-in for the Etcetera plug-in for Android (its static API): toasts, the gallery save, the e-mail composer,
// the review prompt, the web view and the progress dialog. Nothing is shown: each call prints one line.
using System;

public class EtceteraAndroid {
	public static void showToast(string text, bool useShortDuration) {
		Console.WriteLine("EtceteraAndroid: toast \"" + text + "\"" + (useShortDuration ? " (short)" : ""));
	}

	public static void saveImageToGallery(string pathToPhoto, string title) {
		Console.WriteLine("EtceteraAndroid: saveImageToGallery " + pathToPhoto + " \"" + title + "\"");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) {
		Console.WriteLine("EtceteraAndroid: showEmailComposer to " + toAddress + " \"" + subject + "\" ("
			+ (text == null ? 0 : text.Length) + " characters" + (isHTML ? ", HTML" : "") + ")");
	}

	public static void resetAskForReview() {
		Console.WriteLine("EtceteraAndroid: resetAskForReview");
	}

	public static void askForReviewNow(string title, string message, string packageName, bool isAmazonAppStore) {
		Console.WriteLine("EtceteraAndroid: askForReviewNow \"" + title + "\" \"" + message + "\" " + packageName
			+ (isAmazonAppStore ? " (Amazon)" : ""));
	}

	public static void showWebView(string url) {
		Console.WriteLine("EtceteraAndroid: showWebView " + url);
	}

	public static void showProgressDialog(string title, string message) {
		Console.WriteLine("EtceteraAndroid: showProgressDialog \"" + title + "\" \"" + message + "\"");
	}

	public static void hideProgressDialog() {
		Console.WriteLine("EtceteraAndroid: hideProgressDialog");
	}
}
