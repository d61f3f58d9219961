// Stand-in of the OneSignal push SDK (Com.OneSignal): the members App2 calls, and the push
// server's side (DeliverReceived, DeliverOpened) that hands a notification to the handlers kept
// at EndInit, as a push would reach the device.
using System;
using System.Collections.Generic;
using Com.OneSignal.Abstractions;
using Newtonsoft.Json;

namespace Com.OneSignal
{
    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        Action<OSNotification> _received;
        Action<OSNotificationOpenedResult> _opened;

        public Builder StartInit(string appId) => new Builder(this, appId);

        public void PostNotification(Dictionary<string, object> data)
        {
            // Only prints the data as JSON, whereas the real SDK sends a notification through
            // OneSignal's service.
            Console.WriteLine("[OneSignal] PostNotification " + JsonConvert.SerializeObject(data));
        }

        public void DeliverReceived(Dictionary<string, object> additionalData)
        {
            _received?.Invoke(Notification(additionalData));
        }

        public void DeliverOpened(Dictionary<string, object> additionalData, string actionID)
        {
            _opened?.Invoke(new OSNotificationOpenedResult
            {
                notification = Notification(additionalData),
                action = new OSNotificationAction { actionID = actionID }
            });
        }

        static OSNotification Notification(Dictionary<string, object> additionalData) =>
            new OSNotification { payload = new OSNotificationPayload { additionalData = additionalData } };

        public class Builder
        {
            readonly OneSignal _oneSignal;
            Action<OSNotification> _received;
            Action<OSNotificationOpenedResult> _opened;

            internal Builder(OneSignal oneSignal, string appId)
            {
                _oneSignal = oneSignal;
                Console.WriteLine("[OneSignal] StartInit " + appId);
            }

            public Builder HandleNotificationReceived(Action<OSNotification> handler)
            {
                _received = handler;
                return this;
            }

            public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
            {
                _opened = handler;
                return this;
            }

            /// <summary>
            /// The option is ignored here, whereas the real SDK uses it to choose how a
            /// notification arriving while the app is in focus is shown.
            /// </summary>
            public Builder InFocusDisplaying(OSInFocusDisplayOption option) => this;

            public void EndInit()
            {
                _oneSignal._received = _received;
                _oneSignal._opened = _opened;
            }
        }
    }
}

namespace Com.OneSignal.Abstractions
{
    public enum OSInFocusDisplayOption
    {
        Notification
    }

    public class OSNotification
    {
        public OSNotificationPayload payload;
    }

    public class OSNotificationPayload
    {
        public Dictionary<string, object> additionalData;
    }

    public class OSNotificationAction
    {
        public string actionID;
    }

    public class OSNotificationOpenedResult
    {
        public OSNotification notification;
        public OSNotificationAction action;
    }
}
