// Stand-in for Xamarin.Facebook: records the application id and that the SDK and app events were initialised.
using Android.App;
using Android.Content;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        public static string ApplicationId { get; set; }
        public static bool IsInitialized { get; private set; }

        public static void SdkInitialize(Context context)
        {
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Facebook.AppEvents
{
    public static class AppEventsLogger
    {
        public static Application ActivatedApp { get; private set; }

        public static void ActivateApp(Application application)
        {
            ActivatedApp = application;
        }
    }
}

namespace Xamarin.Facebook.Login
{
    // Only named by a using; the namespace needs a type to exist.
    internal static class LoginNamespace { }
}
