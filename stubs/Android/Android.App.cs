// Stand-in of Android's app framework (Android.App, Android.Support.V7.App): activities created
// and started in process, dialogs that print when shown and keep their buttons for touch.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        static Application()
        {
            // Android gives an installed app a files folder of its own, where Xamarin's Personal
            // folder points; here it is the Personal folder under the user's home folder.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
        }

        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Here this only sets IsFinishing; on Android, Finish also closes the activity and returns
        /// to the previous one.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
        }
    }

    public class Dialog
    {
        /// <summary>The dialogs on screen, the last shown on top.</summary>
        internal static readonly List<Dialog> Showing = new List<Dialog>();

        protected string title, message;
        internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons =
            new List<(string, EventHandler<DialogClickEventArgs>)>();

        public void SetTitle(string title) => this.title = title;
        public void SetMessage(string message) => this.message = message;

        protected virtual string Kind => "Dialog";

        public void Show()
        {
            Showing.Add(this);
            Console.WriteLine($"[{Kind}] {title}: {message}" + string.Concat(Buttons.Select(b => $" [{b.Text}]")));
        }

        public void Dismiss()
        {
            if (Showing.Remove(this))
                Console.WriteLine($"[{Kind}] closed: {message}");
        }

        /// <summary>Presses the button as a finger would; the dialog closes.</summary>
        internal void Press(string text)
        {
            var button = Buttons.First(b => b.Text == text);
            Dismiss();
            button.Handler?.Invoke(this, new DialogClickEventArgs());
        }
    }

    public class AlertDialog : Dialog
    {
        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.SetMessage(message);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, handler));
                return this;
            }

            /// <summary>
            /// Negative buttons go into the same list as positive ones, in the order of the calls;
            /// Android places each button by its role.
            /// </summary>
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, handler));
                return this;
            }

            /// <summary>
            /// Every call returns the same dialog, whereas Android's Builder makes a new one on
            /// each call.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
        {
        }

        protected override string Kind => "Progress";

        public bool Indeterminate { get; set; }
        public int Max { get; set; }
        public int Progress { get; set; }

        /// <summary>
        /// These three setters do nothing here; on Android they set the spinner style, and whether
        /// the back button or a touch outside cancels the dialog.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }

        public void SetCancelable(bool flag)
        {
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons.Add((text, handler));
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
