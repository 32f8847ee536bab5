// Stand-in for Android.App activities and the application: the state a device needs (intent, title, result, content root) and the host hooks it fills.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    /// <summary>
    /// Where components hand requests to the device. Each request is recorded; a device sets the delegates to act on them.
    /// The Call* methods let the device run the lifecycle of an activity.
    /// </summary>
    public static class ActivityHost
    {
        public static readonly List<(Context From, Intent Intent, int RequestCode)> Started = new List<(Context, Intent, int)>();
        public static readonly List<Intent> Services = new List<Intent>();
        public static Action<Context, Intent, int, Bundle> OnStartActivity;
        public static Action<Activity> OnFinish;
        public static Action<Context, Intent> OnStartService;

        internal static void StartActivity(Context from, Intent intent, int requestCode, Bundle options)
        {
            lock (Started) Started.Add((from, intent, requestCode));
            OnStartActivity?.Invoke(from, intent, requestCode, options);
        }

        internal static ComponentName StartService(Context from, Intent intent)
        {
            lock (Services) Services.Add(intent);
            OnStartService?.Invoke(from, intent);
            return intent.Component;
        }

        /// <summary>Delivers a broadcast to a new instance of each receiver the manifest declares for its action, then to the receivers registered at runtime whose filter has it.</summary>
        internal static void SendBroadcast(Context from, Intent intent)
        {
            // Receivers run synchronously here, before SendBroadcast returns; Android's
            // sendBroadcast is asynchronous and delivers them later on the main thread.
            foreach (var name in Android.Content.PM.Manifest.Receivers(intent.Action))
                if (Application.Context.GetType().Assembly.GetType(name) is Type type) ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent);
            List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Owner)> receivers;
            lock (Context.Receivers) receivers = new List<(BroadcastReceiver, IntentFilter, Context)>(Context.Receivers);
            foreach (var r in receivers)
                if (r.Filter == null || r.Filter.HasAction(intent.Action)) r.Receiver.OnReceive(r.Owner, intent);
        }

        public static void CallOnCreate(Activity activity, Bundle state) { activity.OnCreate(state); activity.OnPostCreate(state); }
        public static void CallOnStart(Activity activity) => activity.OnStart();
        public static void CallOnRestart(Activity activity) => activity.OnRestart();
        public static void CallOnResume(Activity activity) { activity.OnResume(); activity.OnPostResume(); }
        public static void CallOnPause(Activity activity) => activity.OnPause();
        public static void CallOnStop(Activity activity) => activity.OnStop();
        public static void CallOnDestroy(Activity activity) => activity.OnDestroy();
        public static void CallOnActivityResult(Activity activity, int requestCode, Result resultCode, Intent data) => activity.OnActivityResult(requestCode, resultCode, data);
    }

    /// <summary>What is on screen besides the activity: dialogs, toasts, popups, in the order shown.</summary>
    public static class Screen
    {
        static readonly List<object> shown = new List<object>();
        public static void Show(object item) { lock (shown) { shown.Remove(item); shown.Add(item); } }
        public static void Hide(object item) { lock (shown) shown.Remove(item); }
        public static IReadOnlyList<object> Items { get { lock (shown) return shown.ToArray(); } }
        public static void Clear() { lock (shown) shown.Clear(); }
    }

    public class Application : ContextWrapper
    {
        static Application current;
        public Application() { current = this; }
        public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { current = this; }
        public static Context Context => current ??= new Application();
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        string title;
        Window window;
        FragmentManager fragmentManager;

        public Activity() { }
        public Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>Set by whoever starts the activity.</summary>
        public Intent Intent { get; set; }
        public string Title { get => title ?? GetType().Name; set => title = value; }
        public Java.Lang.ICharSequence TitleFormatted { get => new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public void SetTitle(int titleId) => Title = GetString(titleId);
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }
        /// <summary>The content root view.</summary>
        public View ContentView { get; private set; }
        public Activity Parent { get; set; }
        public Application Application => (Application)Application.Context;
        public virtual Window Window => window ??= new Window(this);
        public View CurrentFocus => Window.CurrentFocus;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        /// <summary>Raised when the options menu should be built again.</summary>
        public event EventHandler OptionsMenuInvalidated;

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPostResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { IsDestroyed = true; }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        public virtual void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(this).Inflate(layoutResID, null);
        public virtual void SetContentView(View view) => ContentView = view;
        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            if (ContentView is ViewGroup group) group.AddView(view, @params);
            else ContentView ??= view;
        }
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.StartActivity(this, intent, requestCode, null);
        public void StartActivityForResult(Type type, int requestCode) => StartActivityForResult(new Intent(this, type), requestCode);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish()
        {
            // This only marks the activity and calls the OnFinish hook. Unlike Android, nothing
            // here goes on to pause, stop or destroy the activity unless that hook does so.
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityHost.OnFinish?.Invoke(this);
        }
        /// <summary>
        /// Always returns true and does nothing, where Android moves the task to the back of the
        /// activity stack.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => true;
        /// <summary>
        /// Ignored here; Android applies the given enter and exit animations.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void InvalidateOptionsMenu() => OptionsMenuInvalidated?.Invoke(this, EventArgs.Empty);

        /// <summary>Posts to the UI thread's SynchronizationContext if there is one, else runs inline.</summary>
        public void RunOnUiThread(Action action)
        {
            // Android runs the action at once when already on the UI thread. This stub posts
            // whenever a context exists, so the action runs later even when called from the UI
            // thread.
            var context = SynchronizationContext.Current ?? Looper.Context;
            if (context == null) action();
            else context.Post(_ => action(), null);
        }
        public void RunOnUiThread(Java.Lang.IRunnable runnable) => RunOnUiThread(runnable.Run);
    }
}
