using Android.Gms.Ads;

namespace App2.Droid.Renderer
{
    /// <summary>
    /// An AdListener that shows its interstitial as soon as a load finishes.
    /// </summary>
    public class InterstitialAdListener : AdListener
    {
        private readonly InterstitialAd _ad;

        public InterstitialAdListener(InterstitialAd ad)
        {
            this._ad = ad;
        }

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            // Show is skipped unless the ad reports a loaded ad.
            if (_ad.IsLoaded)
            {
                _ad.Show();
            }
        }
    }
}
