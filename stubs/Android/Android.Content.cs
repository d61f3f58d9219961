// Stand-in of Android's content framework (Android.Content, Android.Content.PM,
// Android.Content.Res): contexts, intents (an explicit one creates its activity, the others are
// printed), the clipboard and the app's assets, read from the Assets folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using StandIn;

namespace Android.Content
{
    public class Context
    {
        public const string ClipboardService = "clipboard";

        static readonly ClipboardManager clipboard = new ClipboardManager();

        /// <summary>The app's assembly: the one whose activity was started.</summary>
        internal static System.Reflection.Assembly AppAssembly { get; private set; }

        public Context ApplicationContext => Application.Context;

        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// Any name but the clipboard's gives null here; Android returns a service for each known
        /// name.
        /// </summary>
        public object GetSystemService(string name) => name == ClipboardService ? clipboard : null;

        public void StartActivity(Intent intent)
        {
            // An implicit intent is only printed; Android would look for an app that handles its
            // action.
            if (intent.Component == null)
            {
                Console.WriteLine("[Intent] " + intent);
                return;
            }

            AppAssembly = intent.Component.Assembly;
            MainThread.Run(() =>
            {
                // Only OnCreate runs, with a null bundle; Android follows it with OnStart and
                // OnResume.
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Create(null);
            });
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        string action, type;
        Android.Net.Uri data;

        internal Type Component { get; }

        public Intent(string action) => this.action = action;

        public Intent(string action, Android.Net.Uri uri) : this(action) => data = uri;

        public Intent(Context packageContext, Type type) => Component = type;

        /// <summary>
        /// Flags are dropped in this stub; Android keeps them on the intent to shape how the
        /// activity starts.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            this.data = data;
            this.type = type;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            // The array is kept as one bracketed string, so only ToString can use it; Android
            // stores the array itself.
            extras[name] = "[" + string.Join(", ", value) + "]";
            return this;
        }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser) { extras = { [ExtraIntent] = target, [ExtraTitle] = title } };

        public override string ToString() =>
            string.Join(" ", new object[] { action, data, type }.Where(p => p != null)
                .Concat(extras.Select(e => $"{e.Key}=({e.Value})")));
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class ClipData
    {
        readonly List<Item> items = new List<Item>();

        public static ClipData NewPlainText(string label, string text)
        {
            var clip = new ClipData();
            clip.items.Add(new Item(text));
            return clip;
        }

        public Item GetItemAt(int index) => items[index];

        public class Item
        {
            public Item(string text) => Text = text;

            public string Text { get; }
        }
    }

    public class ClipboardManager
    {
        public ClipData PrimaryClip { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum LaunchMode
    {
        SingleTop = 1
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>The asset's bytes; a missing asset throws, as on Android.</summary>
        internal byte[] Read(string path) => File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Assets", path));
    }
}
