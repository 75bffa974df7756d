// Stand-in for the Android host (Mono.Android), which is not served here: just the members that
// the app calls, and Instrumentation, through which the launcher or a test drives an activity.
using System;
using Android.Content;
using Android.OS;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public static class Build
    {
        /// <summary>
        /// Set by whoever plays the device: the launcher or a test.
        /// </summary>
        public static string Manufacturer { get; set; } = "";
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnResume()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Instrumentation : Java.Lang.Object
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.OnCreate(icicle);
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.OnPause();
        }

        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
        }
    }
}
