/*
 * Acts as the launcher activity and shows the splash theme while starting. It immediately starts
 * MainActivity and finishes itself, so Back from MainActivity does not return to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace App2.Droid
{
    [Activity(Label = "TV Play", Icon = "@drawable/newicon", Theme = "@style/SplashTheme", MainLauncher = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            Finish();
        }
    }
}
