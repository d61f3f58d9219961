/*
 * Follows the same flow as AdMobBuddyRenderer, but for AdMobBuddyControlLarge: it builds a
 * LargeBanner-size AdView and registers three test devices instead of two.
 */
using Android.Gms.Ads;
using App2.Controls;
using App2.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdMobBuddyControlLarge), typeof(AdMobBuddyRendererLarge))]
namespace App2.Droid.Renderer
{
    public class AdMobBuddyRendererLarge : ViewRenderer
    {
        public static void Init()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);
            // The cast gives null when the attached element is not an AdMobBuddyControlLarge, and
            // then no ad view is created.
            var element = this.Element as AdMobBuddyControlLarge;

            // Add this renderer's control to the view
            if (element != null && (e.OldElement == null))
            {
                var _adview = new AdView(this.Context);
                // LargeBanner is 320x100 dp, twice the height of the 320x50 Banner.
                _adview.AdSize = AdSize.LargeBanner;
                _adview.AdUnitId = element.AdUnitId;
                var requestbuilder = new AdRequest.Builder();
                requestbuilder.AddTestDevice("075477A2D6BB9F6491ABCD3605027558");
                requestbuilder.AddTestDevice("1F7FFB1C53CB05D6DEFB63470E3E5F0F");
                requestbuilder.AddTestDevice("723B78D1EC0F2526F88D4760AFF834A9");

                _adview.LoadAd(requestbuilder.Build());
                SetNativeControl(_adview);
            }
        }
    }
}
