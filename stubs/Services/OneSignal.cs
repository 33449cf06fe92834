// Stand-in for the OneSignal push SDK for Unity; not the real SDK. OneSignal.Deliver plays the push server's part.
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void NotificationReceived(OSNotification notification);

    public static string AppId { get; private set; }

    static NotificationOpened openedHandler;
    static NotificationReceived receivedHandler;

    static OneSignal()
    {
        Engine.OnReset += Reset;
    }

    static void Reset()
    {
        AppId = null;
        openedHandler = null;
        receivedHandler = null;
    }

    public static Builder StartInit(string appId, string googleProjectNumber)
    {
        return new Builder(appId);
    }

    // The push server's part, for the start and tests: a notification arrives while the app runs.
    public static void Deliver(OSNotification n)
    {
        if (receivedHandler == null)
        {
            Debug.Log("OneSignal not started; notification not delivered");
            return;
        }
        receivedHandler(n);
    }

    public class Builder
    {
        readonly string appId;
        NotificationOpened opened;
        NotificationReceived received;

        internal Builder(string appId)
        {
            this.appId = appId;
        }

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public Builder HandleNotificationReceived(NotificationReceived handler)
        {
            received = handler;
            return this;
        }

        public void EndInit()
        {
            AppId = appId;
            openedHandler = opened;
            receivedHandler = received;
            Debug.Log("OneSignal started: " + appId);
        }
    }
}

public class OSNotification
{
    public enum DisplayType
    {
        Notification,
        InAppAlert,
        None
    }

    public OSNotificationPayload payload = new OSNotificationPayload();
    public DisplayType displayType;
}

public class OSNotificationPayload
{
    public string body;
    public string launchURL;
}

// Passed to the opened handler; src/ reads no members.
public class OSNotificationOpenedResult
{
}
