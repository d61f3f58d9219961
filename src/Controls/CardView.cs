/*
 * Frame with zero padding. On iOS it also drops its shadow, outline and background, so only its
 * content shows.
 */
using Xamarin.Forms;
namespace App2.Controls
{
    public class CardView : Frame
    {
        public CardView()
        {
            Padding = 0;

            if(Device.OS == TargetPlatform.iOS || Device.OS == TargetPlatform.iOS)
            {
                HasShadow = false;
                OutlineColor = Color.Transparent;
                BackgroundColor = Color.Transparent;
            }
        }

    }
}
