// Stands in for Plugin.FirebasePushNotification (Firebase Cloud Messaging on the phone). There is no push service
// here, so CrossFirebasePushNotification.Current is a FirebasePushNotificationStandIn: it keeps the registration
// (a token it issues) and the subscribed topics, and raises the plugin's events when its public methods are called
// (RefreshToken, Receive, Open), which is how a test or the host delivers a notification.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }

    public interface IFirebasePushNotification
    {
        string Token { get; }
        string[] SubscribedTopics { get; }

        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        void RegisterForPushNotifications();
        void UnregisterForPushNotifications();
        void Subscribe(string topic);
        void UnsubscribeAll();
    }

    public static class CrossFirebasePushNotification
    {
        static readonly Lazy<IFirebasePushNotification> implementation =
            new Lazy<IFirebasePushNotification>(() => new FirebasePushNotificationStandIn());

        public static IFirebasePushNotification Current => implementation.Value;
    }

    /// <summary>
    /// The push service as the phone sees it. Registering issues a token (and reports it through OnTokenRefresh);
    /// unregistering drops it. Notifications are delivered only while registered.
    /// </summary>
    public class FirebasePushNotificationStandIn : IFirebasePushNotification
    {
        readonly object gate = new object();
        readonly List<string> topics = new List<string>();

        public string Token { get; private set; }

        public bool IsRegistered { get; private set; }

        public string[] SubscribedTopics
        {
            get
            {
                lock (gate)
                    return topics.ToArray();
            }
        }

        /// <summary>The topics subscribed to, for tests.</summary>
        public IReadOnlyList<string> Topics => SubscribedTopics;

        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        public void RegisterForPushNotifications()
        {
            IsRegistered = true;
            if (Token == null)
                RefreshToken();
        }

        public void UnregisterForPushNotifications()
        {
            if (IsRegistered)
                Console.WriteLine("Push: unregistered");
            IsRegistered = false;
            Token = null;
        }

        public void Subscribe(string topic)
        {
            lock (gate)
            {
                if (topics.Contains(topic))
                    return;
                topics.Add(topic);
            }
            Console.WriteLine("Push: subscribed to topic " + topic);
        }

        public void UnsubscribeAll()
        {
            lock (gate)
                topics.Clear();
        }

        /// <summary>The service issues a new token to this device and reports it through OnTokenRefresh.</summary>
        public string RefreshToken()
        {
            var token = Guid.NewGuid().ToString("N");
            Token = token;
            IsRegistered = true;
            Console.WriteLine("Push: registered, token " + token);
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));
            return token;
        }

        /// <summary>A notification arrives with <paramref name="data"/>; false when the device is not registered.</summary>
        public bool Receive(IDictionary<string, object> data)
        {
            if (!IsRegistered)
                return false;
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
            return true;
        }

        /// <summary>The user taps a notification carrying <paramref name="data"/>; false when the device is not registered.</summary>
        public bool Open(IDictionary<string, object> data)
        {
            if (!IsRegistered)
                return false;
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data));
            return true;
        }
    }
}
