/*
 * Opens Android share targets through implicit intents. ShareLink and ShareStatus both go through
 * ShareOnService, which sends plain text and uses the title as the subject. ShareEmail opens a
 * chooser for an email intent, and ShareSocial opens a URL for viewing.
 */
using Android.Content;
using App2.Droid.Renderer;
using App2.Interfaces;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Share))]

namespace App2.Droid.Renderer
{
    public class Share : IShare
    {
        public static void Init()
        {
        }

        public void ShareLink(string title, string status, string link)
        {
            // ShareOnService takes status before title, so the arguments are passed in a different
            // order from this method's parameters.
            ShareOnService(status, title, link);
        }

        public void ShareStatus(string status)
        {
            // An empty link still leaves the separator: status "Hi" is sent as "Hi - ".
            ShareOnService(status, "", "");
        }

        private void ShareOnService(string status, string title = "", string link = "")
        {
            var intent = new Intent(Intent.ActionSend);
            // Null parts become empty strings, so status "Look" with link "L" becomes "Look - L".
            intent.PutExtra(Intent.ExtraText, $"{status ?? string.Empty} - {link ?? string.Empty}");
            intent.PutExtra(Intent.ExtraSubject, title ?? string.Empty);
            intent.SetType("text/plain");
            intent.SetFlags(ActivityFlags.ClearTop);
            // SetFlags replaces any existing flags and AddFlags then adds NewTask, which Android
            // requires when starting an activity from the application context.
            intent.AddFlags(ActivityFlags.NewTask);

            Android.App.Application.Context.StartActivity(intent);
        }
        public void ShareEmail(string title, string status)
        {

            Intent email = new Intent(Intent.ActionSend);
            // The message/rfc822 type limits the chooser to apps that handle email.
            email.SetType("message/rfc822");
            email.PutExtra(Intent.ExtraEmail, new string[] { "" });
            email.PutExtra(Intent.ExtraSubject, title ?? string.Empty);
            email.PutExtra(Intent.ExtraText, status ?? "");

            Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(email, ""));
        }

        public void ShareSocial(string url)
        {

            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            // The handling app depends on the URL's scheme; an ActivityNotFoundException is not
            // caught here.
            Xamarin.Forms.Forms.Context.StartActivity(intent);
        }
    }
}
