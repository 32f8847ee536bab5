// Stand-in for Android.Content: contexts, intents with travelling extras, preferences kept in a JSON file, receivers, providers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Passes activity, service and broadcast calls to ActivityHost, makes each system service once
    /// per context through ServiceRegistry, and keeps runtime receivers in one static list for all
    /// contexts.
    /// </summary>
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768, MultiProcess = 4 }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string DownloadService = "download";
        public const string ConnectivityService = "connectivity";

        readonly Dictionary<string, object> services = new Dictionary<string, object>();

        public Context() { }
        public Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => Resources.Instance.Assets;
        public virtual string PackageName => PM.Manifest.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual Context ApplicationContext => (Context)Android.App.Application.Context ?? this;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        /// <summary>
        /// The mode is ignored in this stub, unlike Android.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params object[] args) => Resources.GetString(resId, args);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                    services[name] = service = ServiceRegistry.Create(this, name);
                return (Java.Lang.Object)service;
            }
        }

        public virtual void StartActivity(Intent intent) => Android.App.ActivityHost.StartActivity(this, intent, -1, null);
        public virtual void StartActivity(Intent intent, Bundle options) => StartActivity(intent);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) => Android.App.ActivityHost.StartService(this, service);
        public virtual void SendBroadcast(Intent intent) => Android.App.ActivityHost.SendBroadcast(this, intent);

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers) Receivers.Add((receiver, filter, this));
            // Always null here; Android returns a matching sticky broadcast if there is one.
            return null;
        }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            // An unregistered receiver is ignored here, while Android throws
            // IllegalArgumentException.
            lock (Receivers) Receivers.RemoveAll(r => r.Receiver == receiver);
        }
        /// <summary>Receivers registered at runtime, with their filters.</summary>
        public static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Owner)> Receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();

        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
    }

    /// <summary>Builds system services by name; the service types of other stand-in namespaces are found by reflection.</summary>
    static class ServiceRegistry
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            [Context.InputMethodService] = "Android.Views.InputMethods.InputMethodManager",
            [Context.NotificationService] = "Android.App.NotificationManager",
            [Context.DownloadService] = "Android.App.DownloadManager",
            [Context.ConnectivityService] = "Android.Net.ConnectivityManager",
        };

        public static object Create(Context context, string name)
        {
            if (!types.TryGetValue(name, out var typeName)) return null;
            var type = typeof(Context).Assembly.GetType(typeName);
            if (type == null || type.IsAbstract || type.IsInterface) return null;
            var withContext = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(Context) }, null);
            return withContext != null ? withContext.Invoke(new object[] { context }) : Activator.CreateInstance(type, true);
        }
    }

    /// <summary>
    /// BaseContext is only stored; calls are not forwarded to it, as Android's ContextWrapper does.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public Context BaseContext { get; protected set; }
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
