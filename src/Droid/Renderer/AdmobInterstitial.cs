/*
 * Shows a full-screen interstitial ad through the Xamarin.Forms DependencyService. Show builds a
 * new InterstitialAd on the application context and attaches an InterstitialAdListener that
 * displays the ad once a load completes. It then starts loading a request that registers test
 * devices.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Widget;
using App2.Droid.Renderer;
using App2.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(AdmobInterstitial))]
namespace App2.Droid.Renderer
{
    public class AdmobInterstitial : IAdmobInterstitial
    {
        private InterstitialAd _ad;

        public void Show()
        {
            var parent = Android.App.Application.Context;
            // Each call replaces _ad with a new ad, dropping the previous instance.
            _ad = new InterstitialAd(parent);
            _ad.AdUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
            InterstitialAdListener myAdListener = new InterstitialAdListener(_ad);
            myAdListener.OnAdLoaded();
            _ad.AdListener = myAdListener;
            var requestbuilder = new AdRequest.Builder();
            requestbuilder.AddTestDevice("075477A2D6BB9F6491ABCD3605027558");
            requestbuilder.AddTestDevice("723B78D1EC0F2526F88D4760AFF834A9");
            _ad.LoadAd(requestbuilder.Build());
        }
    }
}
