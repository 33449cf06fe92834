/*
 * Starts OneSignal push notifications with an app ID chosen by
 * GameConfigs2018.mee.ThisGameCategory and keeps push state in statics. Start publishes the
 * component as mee and starts OneSignal at once only when updateOneSignalIDsFromXML is false;
 * otherwise startup waits for an outside call. The received handler sets showInappDiscountFromPush
 * for notifications without a launch URL, and the token and error callbacks store or log their
 * text.
 */
using UnityEngine;

public class PushNotificator : MonoBehaviour
{
    /// <summary>
    /// Holds the last token passed to onRegisteredForPushNotifications; it starts empty.
    /// </summary>
    public static string PushTag = string.Empty;

    private static int wklyNotificationID = 0;
    static OneSignal.NotificationOpened notificationOpenedHandler;
    static OneSignal.NotificationReceived notificationReceivedHandler;

    public static PushNotificator mee;
    /// <summary>
    /// Starts with a fixed message and is overwritten by whichever registration callback runs last.
    /// </summary>
    string notificationText = "Pushwoosh is not initialized";
    /// <summary>
    /// Static, so it persists across scene loads; this class only ever sets it to true and never
    /// resets it.
    /// </summary>
    public static bool showInappDiscountFromPush = false;
    /// <summary>
    /// When true, Start skips startup and leaves it to a call to initOneSignalLocally or
    /// initOneSignalWithDisID.
    /// </summary>
    public bool updateOneSignalIDsFromXML = true;
    void Start()
    {
        mee = this;
        if (!updateOneSignalIDsFromXML)
        {
            Debug.Log("local init OneSignal updateOneSignalIDsFromXML=false=" + updateOneSignalIDsFromXML);
            initOneSignalLocally();
        }
    }

    public void initOneSignalLocally()
    {
        // Casino, Innovative, Puzzle and Tapping pass the same first argument; a category with no
        // branch here starts nothing.
        if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Casino)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_A", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Casual)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_B", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Driving)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_C", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Innovative)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_A", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Match3)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_D", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Puzzle)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_A", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Racing)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_E", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Simulation)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_F", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
        else if (GameConfigs2018.mee.ThisGameCategory == GameConfigs2018.GameCategory.Tapping)
        {
            initOneSignalWithDisID("YOUR_ONESIGNAL_APP_ID_A", "YOUR_GOOGLE_PROJECT_NUMBER");
        }
    }

    public void initOneSignalWithDisID(string oneidd, string googleId)
    {
        Zenritro_Utils2018.jarToast("Init OneSignalID=" + oneidd + " googleID=" + googleId, true, true);
        // OneSignal's builder: StartInit takes the two IDs, both static handlers are attached, and
        // EndInit completes the setup.
        OneSignal.StartInit(oneidd, googleId).HandleNotificationOpened(HandleNotification).HandleNotificationReceived(HandleNotificationReceived).EndInit();
    }
    static void HandleNotification(OSNotificationOpenedResult resss)
    { print("GameControllerExample:HandleNotification:message" + resss); }
    static void HandleNotificationReceived(OSNotification result)
    {
        var message = result.payload;
        string msg1 = message.body;

        // A notification without a launchURL sets the discount flag; one with a URL leaves the
        // flag unchanged.
        if (string.IsNullOrEmpty(result.payload.launchURL))
            showInappDiscountFromPush = true;

        Debug.Log("HandleNotificationReceived: " + msg1);
        Debug.Log("displayType: " + result.displayType);
    }
    private void onRegisteredForPushNotifications(string token)
    {
        notificationText = "Received token: \n" + token;
        Debug.Log(notificationText);
        PushTag = token;
    }
    //************
    /// <summary>
    /// Called when some error occurs while registering for push notifications
    /// </summary>
    /// <param name='error'>
    /// An string containing the error message.
    /// </param>
    private void onFailedToRegisteredForPushNotifications(string error)
    {
        notificationText = "Error ocurred while registering to push notifications: \n" + error;
        Debug.Log(notificationText);
    }
    private void onPushNotificationsReceived(string payload)
    {
        Debug.Log(payload);
        // The raw payload string is logged and then passed unchanged to onPushMessage.
        onPushMessage(payload);
    }
    public void onPushMessage(string myMessage)
    {
    }

}
