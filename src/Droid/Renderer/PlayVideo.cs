using Android.Content;
using Android.Net;
using Android.Widget;
using App2.Droid.Renderer;
using App2.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(PlayVideo))]
namespace App2.Droid.Renderer
{
    public class PlayVideo : IPlayVideo
    {
        public async Task Init(string path)
        {
            var uri = Android.Net.Uri.Parse(path);

            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(uri, "video/*");
            // NewTask starts the player in its own task.
            intent.SetFlags(ActivityFlags.NewTask);

            try
            {
                // Throws ActivityNotFoundException when no app handles the intent; that exception
                // lands in the catch below. The method contains no await, so its Task is already
                // complete when it returns.
                Forms.Context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Toast.MakeText(Forms.Context, "Instale um Player para assistir os videos.", ToastLength.Short).Show();
            }
        }
    }
}
