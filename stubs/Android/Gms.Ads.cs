// Stand-in of Google Mobile Ads (Android.Gms.Ads): ads load at once and print what a device would
// show; an interstitial calls its listener when loaded.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) =>
            Console.WriteLine("[AdMob] Initialize " + applicationCode);
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize LargeBanner = new AdSize(320, 100);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public override string ToString() => $"{Width}x{Height}";
    }

    public class AdRequest
    {
        readonly List<string> testDevices;

        AdRequest(List<string> testDevices) => this.testDevices = testDevices;

        public override string ToString() => "test devices: " + string.Join(", ", testDevices);

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest(testDevices);
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded()
        {
        }
    }

    public class AdView : Android.Views.ViewGroup
    {
        public AdView(Context context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        /// <summary>
        /// Only prints; nothing is fetched or drawn.
        /// </summary>
        public void LoadAd(AdRequest request) =>
            Console.WriteLine($"[AdMob] banner {AdUnitId} {AdSize} {request}");
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Always loads at once and calls OnAdLoaded before it returns; the real SDK loads over the
        /// network later and may fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        public void Show() => Console.WriteLine($"[AdMob] interstitial {AdUnitId}");
    }
}
