using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace App2.Droid
{
    /// <summary>
    /// This activity only sets up Forms and loads App2.App. It has no ads or push handling.
    /// </summary>
    [Activity(Label = "App2", Icon = "@drawable/icon", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // These layout resources must be assigned before base.OnCreate uses them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            // Init must precede LoadApplication.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App2.App ());
        }
    }
}
