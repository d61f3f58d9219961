using Android.Graphics;

namespace App2.Droid
{
    /// <summary>
    /// The FontAwesome typeface, loaded from the assets by MainActivity.
    /// </summary>
    public static class FontAwesome
    {
        public static Typeface TypeFace { get; set; }
    }
}
