using System.Collections.Generic;

namespace App2.Droid
{
    public static class NotificationPayload
    {
        /// <summary>
        /// The notification that OneSignal.Current.PostNotification sends: its text, the address it
        /// opens and its small icon.
        /// </summary>
        public static Dictionary<string, object> PayloadApp2Admin(string message, string url, string icon)
        {
            return new Dictionary<string, object>
            {
                { "contents", new Dictionary<string, string> { { "en", message } } },
                { "url", url },
                { "small_icon", icon }
            };
        }
    }
}
