/*
 * Opens an email composer for a support request. The body has a separator line with the user's
 * text expected above it, followed by the app version, OS, device model and device name.
 */
using UnityEngine;

public class BRATEVELSupportButton : MonoBehaviour {


    private string androidVersion = "1.1";

    void OnClick() {
        Debug.Log("Support Pressed");
        string version = androidVersion;
        string toEmail = "support@studio.example";
        string title = "Ghostbusters: Paranormal Blast Support Request";
        string body = "\n\n-----------------------------------------------\n";
        body += "Enter your message above this line.\n";
        body += "\nApp Version: " + version;
        body += "\nAndroid OS Version: " + SystemInfo.operatingSystem;
        body += "\nDevice model: " + SystemInfo.deviceModel;
        body += "\nDevice name: " + SystemInfo.deviceName;
        EtceteraAndroid.showEmailComposer(toEmail, title, body, false);
    }
}
