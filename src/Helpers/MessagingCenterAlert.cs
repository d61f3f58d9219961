/*
 * Carries the title, message, cancel text and completion callback of one alert. Init only reads
 * the clock and keeps nothing.
 */
using System;
using Xamarin.Forms;

namespace App2.Helpers
{
    public class MessagingCenterAlert
    {
        public static void Init()
        {
            var create = DateTime.UtcNow;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public string Cancel { get; set; }
        public Action OnCompleted { get; set; }
    }
}
