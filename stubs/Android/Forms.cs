// Stand-in for Xamarin.Forms' Android platform, which is not served here: it renders nothing.
// Forms.Init gives Xamarin.Forms its platform services, and the activity hands the app its
// lifecycle.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            // Only platform services and a system resources provider are set up here, whereas the
            // real Init also registers the Android renderers.
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// There is one thread: main-thread work runs at once on the calling thread.
        /// </summary>
        private class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            /// <summary>
            /// Android's text sizes in scaled pixels.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                _ => 14
            };

            public Color GetNamedColor(string name) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            /// <summary>
            /// This throws, whereas Device.StartTimer on Android schedules the callback at the
            /// given interval.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            application.SendStart();
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            application?.SendSleep();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            application?.SendResume();
        }
    }
}
