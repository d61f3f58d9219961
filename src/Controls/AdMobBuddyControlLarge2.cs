/*
 * Second large-ad placeholder view. It uses the banner placeholder as its default id, not the
 * large one. Its AdUnitId works like the other two controls.
 */
using System;

using Xamarin.Forms;

namespace App2.Controls
{
    public class AdMobBuddyControlLarge2 : View
    {
        [Obsolete]
        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create<AdMobBuddyControlLarge2, string>(p => p.AdUnitId, "YOUR_ADMOB_BANNER_UNIT_ID");

        [Obsolete]
        public string AdUnitId
        {
            // Returns the banner placeholder default until a binding or the setter replaces it.
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }
    }
}
