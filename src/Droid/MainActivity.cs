/*
 * Starts the Android app and routes push notifications into the shared Forms UI. OnCreate stores
 * the activity in several static holders, sets up ads, the icon font and Forms, and loads the App
 * before it registers the OneSignal handlers. Received and opened notifications both go to Notify.
 * Notify reads the payload's extra data and then either pushes a page on the main navigation stack
 * or shows a custom toast.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using Com.OneSignal;
using Com.OneSignal.Abstractions;

namespace App2.Droid
{
    /// <summary>
    /// SingleTop reuses the running activity when it is launched again while on top, and the listed
    /// configuration changes are handled without recreating it, so a rotation does not rerun
    /// OnCreate.
    /// </summary>
    [Activity(Label = "TV Play", Icon = "@drawable/ic_launcher", Theme = "@style/splashscreen", MainLauncher = true, LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static MainActivity Instance { get; private set; }
        public static Activity Activity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The static references are assigned first, so they are already set while the app
            // loads below.
            Instance = this;
            CrossCurrentActivity.Current.Activity = this;
            Activity = this;
            App2.Helpers.Aplicativo.Contexto = this;

            // These layout resources must be set before base.OnCreate, which inflates the tab bar
            // and toolbar from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // The flag has to be set before Forms.Init; a failure here is ignored and startup
            // continues.
            try { Xamarin.Forms.Forms.SetFlags("CollectionView_Experimental"); } catch (Exception ex) { }

            base.OnCreate(savedInstanceState);

            MobileAds.Initialize(this, "YOUR_ADMOB_APP_ID");

            FontAwesome.TypeFace = Typeface.CreateFromAsset(Assets, "fontawesome-webfont.ttf");

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App2.App());

            // Registered after LoadApplication, so App.Current.MainPage, which Notify navigates
            // on, already exists. InFocusDisplaying(Notification) still shows a system
            // notification while the app is in front.
            OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID")
                .HandleNotificationReceived(HandleNotificationReceived)
                .InFocusDisplaying(OSInFocusDisplayOption.Notification)
                .HandleNotificationOpened(HandleOpenNotification)
                .EndInit();

        }

        private void HandleNotificationReceived(OSNotification notification)
        {

            Notify("Recebida", notification.payload.additionalData);
        }

        private void HandleOpenNotification(OSNotificationOpenedResult result)
        {
            OSNotificationPayload data = result.notification.payload;
            string actionID = result.action.actionID;

            // A non-null action ID marks an opening through an action button; a further
            // notification is posted before the usual handling.
            if (actionID != null)
            {
                OneSignal.Current.PostNotification(NotificationPayload.PayloadApp2Admin("통 TV Play Admin\n\nAbrindo Push...", "", "newicon"));
            }


            Notify("Aberta",data.additionalData);
        }

        /// <summary>
        /// Dispatches on the "call" entry. With an "id" entry, "video", "story" and "note" fetch
        /// that item by numeric id and push its page. The "channel" value is matched only when
        /// there is no "id". Without "call", a toast shows the title and the "msg" text. Because
        /// this is async void, any exception, such as a non-numeric id in Convert.ToInt32, is
        /// swallowed by the catch.
        /// </summary>
        private async void Notify(string title,Dictionary<string,object> additionalData)
        {
            string message = "";

            try {

                if (additionalData != null && additionalData.ContainsKey("call"))
                {
                    string call = additionalData["call"].ToString();

                    if(additionalData.ContainsKey("id"))
                    {
                        string id = additionalData["id"].ToString();
                        // For {"call":"channel","id":"5"} none of these three values match, so
                        // nothing opens.
                        if (call == "video")
                        {
                            var video = await App2.Services.ApiService.GetVideo(Convert.ToInt32(id));

                            // A null result opens nothing and shows no ad.
                            if (video != null)
                            {
                                var adInte = Xamarin.Forms.DependencyService.Get<App2.Interfaces.IAdmobInterstitial>();
                                adInte.Show();

                                await App.Current.MainPage.Navigation.PushAsync(new App2.Views.ItemPlayerPage(video));
                            }
                        } else if (call == "story")
                        {
                            var story = await App2.Services.ApiService.GetStory(Convert.ToInt32(id));

                            if (story != null)
                            {
                                var adInte = Xamarin.Forms.DependencyService.Get<App2.Interfaces.IAdmobInterstitial>();
                                adInte.Show();

                                await App.Current.MainPage.Navigation.PushAsync(new App2.Views.StoryPage(story));
                            }
                        } else if (call == "note")
                        {
                            var note = await App2.Services.ApiService.GetNote(Convert.ToInt32(id));

                            if (note != null)
                            {
                                // Notes open without an interstitial ad, unlike videos and
                                // stories.
                                await App.Current.MainPage.Navigation.PushAsync(new App2.Views.PageNote(note));
                            }
                        }
                    } else if (call == "channel")
                    {
                        var adInte = Xamarin.Forms.DependencyService.Get<App2.Interfaces.IAdmobInterstitial>();
                        adInte.Show();

                        await App.Current.MainPage.Navigation.PushAsync(new App2.Views.ItemsTvPage());
                    }

                } else {
                    // This branch runs when there is no "call" key. The toast text comes from the
                    // "msg" entry, empty when there is none.
                    message = additionalData == null || additionalData.ContainsValue("") || !additionalData.ContainsKey("msg") ? "" : (string)additionalData["msg"];

                    // The toast is built from the ToastNotification layout and spans the bottom
                    // edge. Its two text views receive the title and the message.
                    Toast toast = new Toast(this.ApplicationContext)
                    {
                        Duration = ToastLength.Long,
                        View = LayoutInflater.From(this.ApplicationContext).Inflate(Resource.Layout.ToastNotification, null)
                    };
                    toast.SetGravity(GravityFlags.Bottom | GravityFlags.FillHorizontal, 0, 0);
                    toast.View.FindViewById<TextView>(Resource.Id.txtTitleToast).Text = title;
                    toast.View.FindViewById<TextView>(Resource.Id.txtMessageToast).Text = message;
                    toast.Show();
                }

            } catch (Exception ex) { }

        }

        /// <summary>
        /// Back presses go to Forms, which pops a pushed page; at the root nothing happens, so the
        /// back button never closes this activity.
        /// </summary>
        public override void OnBackPressed()
        {
            App.Current.MainPage.SendBackButtonPressed();
        }
    }
}
