// Stand-in of Android's views and widgets (Android.Views, Android.Widget, Android.Graphics,
// Android.OS, Android.Net): a layout is inflated from its XML beside the program, with a view for
// each element that has an id; toasts print their text when shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri) => this.uri = uri;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }
}

namespace Android.Graphics
{
    public class Typeface
    {
        readonly byte[] font;

        Typeface(byte[] font) => this.font = font;

        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(mgr.Read(path));
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        FillHorizontal = 0x07,
        Bottom = 0x50
    }

    public class View
    {
        internal readonly List<View> Children = new List<View>();

        public int Id { get; set; }

        public T FindViewById<T>(int id) where T : View =>
            Id == id ? (T)this : Children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);

        internal IEnumerable<View> Descendants() => Children.SelectMany(c => c.Descendants().Prepend(c));
    }

    public class ViewGroup : View
    {
    }

    public class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static LayoutInflater From(Context context) => new LayoutInflater();

        /// <summary>
        /// The root is ignored and the new view is returned; on Android, a non-null root gets the
        /// view attached to it and is returned instead.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", ResourceName("Layout", resource) + ".xml");
            return Create(XDocument.Load(file).Root);
        }

        static View Create(XElement element)
        {
            // Only TextView keeps its class; any other element becomes a plain View or ViewGroup,
            // so casting it to its widget type fails, unlike on Android.
            var view = element.Name.LocalName == "TextView" ? new TextView() : element.HasElements ? new ViewGroup() : new View();
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            view.Children.AddRange(element.Elements().Select(Create));
            return view;
        }

        /// <summary>The app's Resource class, as generated beside its resources.</summary>
        static IEnumerable<FieldInfo> Fields(string kind) =>
            Context.AppAssembly.GetTypes()
                .Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource")
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static));

        static string ResourceName(string kind, int value) => Fields(kind).First(f => (int)f.GetValue(null) == value).Name;

        static int ResourceId(string kind, string name) => (int)Fields(kind).First(f => f.Name == name).GetValue(null);
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public class TextView : Android.Views.View
    {
        public string Text { get; set; }
    }

    public class Toast
    {
        string text;

        public Toast(Context context)
        {
        }

        public ToastLength Duration { get; set; }

        public Android.Views.View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            new Toast(context) { text = text, Duration = duration };

        /// <summary>
        /// The position is ignored; the toast only prints.
        /// </summary>
        public void SetGravity(Android.Views.GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            var shown = View == null ? text : string.Join(": ", View.Descendants().OfType<TextView>().Select(t => t.Text));
            Console.WriteLine("[Toast] " + shown);
        }
    }
}
