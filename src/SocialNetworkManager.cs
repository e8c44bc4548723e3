/*
 * Posts a battle result to Twitter from Android through one lazily created instance, wiring the
 * plugin's events in its constructor. PostFoursquareUpdate builds the tweet text and stores it
 * with an image path in fields, then posts at once if logged in, or opens the login dialog and
 * lets the login-success handler post the stored message. Post success grants a one-time premium
 * currency reward, and post failure logs the user out.
 */
using UnityEngine;

public class SocialNetworkManager {
    const string twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
    const string twitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";

    #region Singleton
    private static SocialNetworkManager instance;

    /// <summary>
    /// Private, so it runs once through Instance, subscribing each handler and initialising the
    /// plugin a single time.
    /// </summary>
    private SocialNetworkManager () {
        TwitterAndroidManager.twitterInitializedEvent += twitterInitializedSuccess;
        TwitterAndroidManager.loginDidSucceedEvent += twitterLoginSuccededAndroid;
        TwitterAndroidManager.loginDidFailEvent += twitterLoginFailedAndroid;
        TwitterAndroidManager.requestSucceededEvent += twitterPostSuccededAndroid;
        TwitterAndroidManager.requestFailedEvent += twitterPostFailedAndroid;
        TwitterAndroid.init(twitterConsumerKey, twitterConsumerSecret);

    }
    
    public static SocialNetworkManager Instance {
        get {
            if (instance == null) {
                instance = new SocialNetworkManager ();
            }
            return instance;
        }
    }
    public bool IsLoggedIn {
        get {

            return TwitterAndroid.isLoggedIn();
        }
    }
    #endregion
    private string message;
    private string imagePath = string.Empty;

    #region Public Methods
    /// <summary>
    /// Always false here, whatever the login state.
    /// </summary>
    public bool CanUserTweetSheet {
        get {
            return false;
        }
    }

    public void PostFoursquareUpdate(string venueID, string imagePath, bool battleOutcome, string ghostName) {
        PostUpdate("https://foursquare.com/v/" + venueID, imagePath, battleOutcome, ghostName);
    }

    private void PostUpdate(string url, string imagePath, bool battleOutcome, string ghostName) {
        this.imagePath = imagePath;
        string battleText = battleOutcome?"caught":"saw";
        message = "I " + battleText + " " + ghostName + " at " + url + " Download the game http://game-download.example #gbparanormal";

        if (IsLoggedIn) {
            Debug.Log("IsLoggedIn and Calling PostMessage()");
            PostMessage();
        } else {
            Debug.Log("Not IsLoggedIn and Calling TwitterAndroid.showLoginDialog()");
            TwitterAndroid.showLoginDialog();
        }
    }

    private void Logout() {
        TwitterAndroid.logout();
    }
	#endregion

    #region Private Methods
    
    /// <summary>
    /// Sends whatever message and imagePath were last stored by PostUpdate.
    /// </summary>
    private void PostMessage() {
        // NON IOS
        message = message.Substring(0, Mathf.Clamp(message.Length, message.Length , 128))+ " ";
        if (string.IsNullOrEmpty(imagePath)) {
            EtceteraAndroid.showProgressDialog("Twitter","Sending Tweet...");
            TwitterAndroid.postUpdate(message);
        } else {
            byte[] image = PictureStorage.Instance.GetPictureFromPath(imagePath);

            if(image != null) {
                EtceteraAndroid.showProgressDialog("Twitter","Sending Tweet...");
                TwitterAndroid.postUpdateWithImage(message, image );
            } else {
                // If no picture is found at the stored path, the tweet is sent as text only.
                TwitterAndroid.postUpdate(message);
            }
        }
    }
    #endregion


    #region Android
    private void twitterInitializedSuccess() {
        Debug.Log("Twitter twitterInitializedSuccess");
    }

    private void twitterLoginSuccededAndroid(string userName) {
        Debug.Log ("Twitter Login Succeded PostMessage Called" );
        // This resumes a post that PostUpdate deferred while the user was not logged in.
        PostMessage();

    }
    private void twitterLoginFailedAndroid(string errorMessage) {
        EtceteraAndroid.showToast("Twitter login failed", false);
        Debug.Log ("Twitter Login failed with Error: " + errorMessage);
    }

    
    private void twitterPostSuccededAndroid(object obj ) {
        EtceteraAndroid.hideProgressDialog();
        // The flag makes the premium currency reward a one-time grant; later successful posts only
        // show thanks.
        if(!PlayerStats.Instance.TweetBusterBucks) {
            PlayerStats.Instance.TweetBusterBucks = true;
            PlayerStats.Instance.PremiumCurrency ++;
            EtceteraAndroid.showToast("Thanks for Tweeting! Here's a Buster Buck!", false);
        } else
            EtceteraAndroid.showToast("Thanks for Tweeting!", false);
        AnalyticsManager.Instance.LogCommunityEvent("TWITTERPOSTED");
        Debug.Log("Twitter twitterPostSuccededAndroid ");
    }
    private void twitterPostFailedAndroid(string errorMessage) {
        // Logging out means the next PostUpdate shows the login dialog again instead of posting
        // straight away.
        Logout();
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showToast("Twitter post update failed. Please try again later", false);
        Debug.Log("Twitter twitterPostFailedAndroid ");
        
    }
    #endregion Android
}
