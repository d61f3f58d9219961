// Stand-in of the Xamarin.Forms Android platform (Xamarin.Forms.Forms, Xamarin.Forms.Platform.Android):
// Init sets Forms' platform services and registers the app's renderers and dependencies;
// LoadApplication hands the app to the text screen (StandIn.Screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        /// <summary>
        /// Ignored here; Xamarin.Forms stores these flags to turn on experimental features.
        /// </summary>
        public static void SetFlags(params string[] flags)
        {
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;

            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>The app's isolated storage, where Forms keeps its image cache.</summary>
        class IsolatedStorage : IIsolatedStorageFile
        {
            readonly IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();

            public Task CreateDirectoryAsync(string path) => Task.Run(() => store.CreateDirectory(path));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(store.DirectoryExists(path));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(store.FileExists(path));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(store.GetLastWriteTime(path));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
                Task.FromResult<Stream>(store.OpenFile(path, mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(store.OpenFile(path, mode, access, share));
        }

        class PlatformServices : IPlatformServices
        {
            static readonly Dictionary<NamedSize, double> sizes = new Dictionary<NamedSize, double>
            {
                [NamedSize.Default] = 14, [NamedSize.Micro] = 10, [NamedSize.Small] = 14, [NamedSize.Medium] = 17,
                [NamedSize.Large] = 22, [NamedSize.Body] = 16, [NamedSize.Header] = 96, [NamedSize.Title] = 24,
                [NamedSize.Subtitle] = 16, [NamedSize.Caption] = 12
            };

            public bool IsInvokeRequired => false;

            /// <summary>
            /// Always Light here; on Android it follows the device's dark-theme setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Runs the action at once on the calling thread; Xamarin.Forms on Android posts it to
            /// the UI thread to run later.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => sizes[size];

            public Color GetNamedColor(string name) => Color.Default;

            public void OpenUriAction(Uri uri) =>
                Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));

            /// <summary>
            /// These members throw here, so any Forms feature that needs them fails: timers, the
            /// animation ticker, streams fetched by URI, hashes, quitting and native sizes.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application) => Screen.Load(this, application);

        /// <summary>The back button goes to the app's pages first; when none of them takes it, the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (!Application.Current.MainPage.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer : IRegisterable
    {
        public View Element { get; private set; }

        protected Context Context => Forms.Context;

        internal void SetElement(View element)
        {
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<View>(null, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<View> e)
        {
        }

        /// <summary>
        /// Does nothing here; on Android the control becomes the renderer's native view on screen.
        /// </summary>
        protected void SetNativeControl(global::Android.Views.View control)
        {
        }
    }
}
