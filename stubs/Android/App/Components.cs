// Stand-in for Android.App components: services, notifications, pending intents, downloads, platform fragments and the manifest attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public virtual void OnCreate() { }
        /// <summary>
        /// Returns NotSticky, while Android's default onStartCommand returns Sticky, or
        /// StickyCompatibility for very old targets.
        /// </summary>
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.NotSticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    /// <summary>Handles each started intent in turn on a worker thread, counted as work in flight on the UI thread's context (which a device waits for).</summary>
    public abstract class IntentService : Service
    {
        readonly object gate = new object();
        protected IntentService() { }
        protected IntentService(string name) { }
        protected IntentService(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public override IBinder OnBind(Intent intent) => null;
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            var ui = Looper.Context;
            ui?.OperationStarted();
            System.Threading.Tasks.Task.Run(() =>
            {
                // The lock runs intents one at a time, but unlike Android's single worker queue,
                // not necessarily in the order they were started. The service also never stops
                // itself when the work runs out, as Android's does.
                try { lock (gate) OnHandleIntent(intent); }
                catch (Exception e) { ui?.Post(_ => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e), null); }
                finally { ui?.OperationCompleted(); }
            });
            return StartCommandResult.NotSticky;
        }
        protected abstract void OnHandleIntent(Intent intent);
    }

    public class PendingIntent : Java.Lang.Object, IParcelable
    {
        PendingIntent(Context context, int requestCode, Intent intent, string kind) { Context = context; RequestCode = requestCode; Intent = intent; Kind = kind; }
        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        /// <summary>activity, broadcast or service.</summary>
        public string Kind { get; }
        /// <summary>
        /// The flags argument is ignored, so NoCreate, UpdateCurrent, CancelCurrent and OneShot act
        /// like no flag; Android honours each of them.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, requestCode, intent, "activity");
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, requestCode, intent, "broadcast");
        public void Send()
        {
            if (Kind == "activity") Context.StartActivity(Intent);
            else if (Kind == "broadcast") Context.SendBroadcast(Intent);
            else Context.StartService(Intent);
        }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000, Immutable = 0x04000000 }
    [Flags] public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    public class Notification : Java.Lang.Object, IParcelable
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public string BigText { get; private set; }
        public int SmallIcon { get; private set; }
        public NotificationDefaults Defaults { get; private set; }
        public PendingIntent ContentIntent { get; private set; }
        public bool AutoCancel { get; private set; }

        public class Style : Java.Lang.Object { internal string Text; }
        public class BigTextStyle : Style { public BigTextStyle BigText(string text) { Text = text; return this; } }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { n.Defaults = defaults; return this; }
            public Builder SetStyle(Style style) { n.BigText = style?.Text; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Notification Build() => n;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>The notifications posted, by id.</summary>
        public static readonly Dictionary<int, Notification> Posted = new Dictionary<int, Notification>();
        public void Notify(int id, Notification notification) { lock (Posted) Posted[id] = notification; }
        public void Cancel(int id) { lock (Posted) Posted.Remove(id); }
    }

    public enum DownloadVisibility { Visible = 0, VisibleNotifyCompleted = 1, Hidden = 2, VisibleNotifyOnlyCompletion = 3 }

    /// <summary>Fetches each enqueued request to its destination file, then broadcasts ActionDownloadComplete (the device waits for it as for the UI thread's work).</summary>
    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ExtraDownloadId = "extra_download_id";
        static long lastId;
        readonly Context context;
        public DownloadManager(Context context) { this.context = context; }

        public long Enqueue(Request request)
        {
            var id = Interlocked.Increment(ref lastId);
            var ui = Looper.Context ?? SynchronizationContext.Current;
            ui?.OperationStarted();
            System.Threading.Tasks.Task.Run(async () =>
            {
                using (var client = new HttpClient())
                using (var message = new HttpRequestMessage(HttpMethod.Get, request.Uri.ToString()))
                {
                    foreach (var h in request.Headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    try
                    {
                        // A thrown request error or an error status still leads to the completion
                        // broadcast, and an error status writes its body to the file. Android's
                        // DownloadManager records such a download as failed.
                        var response = await client.SendAsync(message);
                        // Without a destination nothing is saved, whereas Android stores the file
                        // in its own download cache.
                        var path = request.Destination?.Path;
                        if (path != null) File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync());
                    }
                    catch (HttpRequestException) { }
                }
                var done = new Intent(ActionDownloadComplete).PutExtra(ExtraDownloadId, id);
                if (ui == null) context.SendBroadcast(done);
                else ui.Post(_ => { try { context.SendBroadcast(done); } finally { ui.OperationCompleted(); } }, null);
            });
            return id;
        }

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
            public Android.Net.Uri Destination { get; private set; }
            public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
            public string MimeType { get; private set; }
            public string Title { get; private set; }
            public string Description { get; private set; }
            public Request SetMimeType(string mimeType) { MimeType = mimeType; return this; }
            public Request AddRequestHeader(string header, string value) { Headers[header] = value; return this; }
            public Request SetDescription(string description) { Description = description; return this; }
            public Request SetTitle(string title) { Title = title; return this; }
            public void AllowScanningByMediaScanner() { }
            /// <summary>
            /// Ignored here; Android shows or hides the download notification according to this
            /// value.
            /// </summary>
            public Request SetNotificationVisibility(DownloadVisibility visibility) => this;
            public Request SetDestinationUri(Android.Net.Uri uri) { Destination = uri; return this; }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public bool IsAdded => Activity != null;
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnDestroy() { }
    }

    /// <summary>Keeps the fragments added to an activity; a transaction runs its steps on Commit.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        public FragmentManager(Activity activity) { this.activity = activity; }
        public Fragment FindFragmentById(int id) => Fragments.FindLast(f => f.Id == id);
        public Fragment FindFragmentByTag(string tag) => Fragments.FindLast(f => f.Tag == tag);
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.Activity = activity; fragment.Id = containerViewId; fragment.Tag = tag;
            Fragments.Add(fragment);
            // Only OnCreate, OnCreateView and OnResume run; Android also calls other lifecycle
            // callbacks such as OnAttach and OnStart along the way.
            fragment.OnCreate(null);
            fragment.View = fragment.OnCreateView(activity.LayoutInflater, activity.FindViewById(containerViewId) as ViewGroup, null);
            if (fragment.View != null && activity.FindViewById(containerViewId) is ViewGroup container) container.AddView(fragment.View);
            fragment.OnResume();
        }
        internal void Remove(Fragment fragment)
        {
            if (!Fragments.Remove(fragment)) return;
            fragment.OnDestroy();
            (fragment.View?.Parent as ViewGroup)?.RemoveView(fragment.View);
            fragment.Activity = null;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { steps.Add(() => manager.Add(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { steps.Add(() => manager.Remove(fragment)); return this; }
        /// <summary>
        /// Steps run at once and 0 is returned. Android's commit schedules the work for later on
        /// the main thread and returns a negative number unless the transaction was added to the
        /// back stack.
        /// </summary>
        public int Commit() { foreach (var step in steps) step(); steps.Clear(); return 0; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { public string Label { get; set; } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { public bool Exported { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }
}

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
        public Android.App.Result ResultCode { get; private set; }
        /// <summary>
        /// Only the code is kept and data and extras are dropped, unlike Android, which stores all
        /// three.
        /// </summary>
        public void SetResult(Android.App.Result code, string data, Android.OS.Bundle extras) => ResultCode = code;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentProviderAttribute : Attribute
    {
        public ContentProviderAttribute(string[] authorities) { Authorities = authorities; }
        public string[] Authorities { get; }
        public bool GrantUriPermissions { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }
}
