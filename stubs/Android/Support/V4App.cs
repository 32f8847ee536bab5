// Stand-in for Android.Support.V4.App and .V4.Content: support fragments run by their manager on commit, dialog fragments on the Screen list, permissions and file URIs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Fragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => Activity != null;
        public bool IsResumed { get; internal set; }
        public bool IsVisible => IsResumed && View != null;
        /// <summary>
        /// Reading this on a detached fragment dereferences a null activity, where Android throws
        /// an IllegalStateException saying it is not attached.
        /// </summary>
        public Resources Resources => Activity.Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);
        public string GetString(int resId) => Resources.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>Runs the fragment up to resumed; a dialog fragment shows its dialog.</summary>
        internal virtual void Attach(FragmentManager manager, int containerViewId, string tag)
        {
            // Each callback gets null for saved state, and the steps run whatever state the
            // activity is in, unlike Android, which moves a fragment only as far as its host.
            FragmentManager = manager; Activity = manager.Activity; Id = containerViewId; Tag = tag;
            OnAttach(Activity);
            OnCreate(null);
            // A container id that names no view gives a view added nowhere here, where Android
            // throws an IllegalArgumentException for a missing view.
            var container = containerViewId == 0 ? null : Activity.FindViewById(containerViewId) as ViewGroup;
            View = CreateView(container);
            if (View != null) { container?.AddView(View); OnViewCreated(View, null); }
            OnActivityCreated(null);
            OnStart();
            IsResumed = true;
            OnResume();
        }

        internal virtual View CreateView(ViewGroup container) => OnCreateView(LayoutInflater, container, null);

        internal virtual void Detach()
        {
            IsResumed = false;
            OnPause();
            OnStop();
            OnDestroyView();
            (View?.Parent as ViewGroup)?.RemoveView(View);
            View = null;
            OnDestroy();
            OnDetach();
            Activity = null;
        }
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        bool dismissed;

        public DialogFragment() { }
        public DialogFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Android.App.Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public int Style { get; private set; }
        public void SetStyle(int style, int theme) => Style = style;

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);
        public virtual void OnDismiss(IDialogInterface dialog) => DismissInternal();
        public virtual void OnCancel(IDialogInterface dialog) { }

        public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();
        public void Dismiss() => DismissInternal();
        public void DismissAllowingStateLoss() => DismissInternal();

        void DismissInternal()
        {
            if (dismissed) return;
            dismissed = true;
            Dialog?.Dismiss();
            // As on Android, the removal is committed later on the UI thread: the code after Dismiss still has its activity.
            var manager = FragmentManager;
            if (manager != null) new Android.OS.Handler().Post(() => manager.BeginTransaction().Remove(this).Commit());
        }

        internal override View CreateView(ViewGroup container)
        {
            dismissed = false;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (s, e) => OnDismiss(Dialog);
            Dialog.CancelEvent += (s, e) => OnCancel(Dialog);
            var view = base.CreateView(null);
            if (view != null) Dialog.SetContentView(view);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            if (!dismissed) Dialog?.Show();
        }
    }

    /// <summary>Keeps the fragments of an activity; a transaction runs its steps on Commit.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();
        public FragmentManager(FragmentActivity activity) { Activity = activity; }
        public FragmentActivity Activity { get; }
        public IList<Fragment> Fragments => fragments.ToList();
        public Fragment FindFragmentById(int id) => fragments.LastOrDefault(f => f.Id == id);
        public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            // Adding a fragment twice is silently skipped; Android throws an IllegalStateException
            // for a fragment already added.
            if (fragments.Contains(fragment)) return;
            fragments.Add(fragment);
            fragment.Attach(this, containerViewId, tag);
        }

        internal void Remove(Fragment fragment)
        {
            if (!fragments.Remove(fragment)) return;
            fragment.Detach();
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { steps.Add(() => manager.Add(containerViewId, fragment, tag)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            steps.Add(() => { foreach (var f in manager.Fragments.Where(f => f.Id == containerViewId)) manager.Remove(f); });
            return Add(containerViewId, fragment, tag);
        }
        public FragmentTransaction Remove(Fragment fragment) { steps.Add(() => manager.Remove(fragment)); return this; }
        /// <summary>
        /// Runs the steps at once and returns 0, where Android schedules them on the UI thread and
        /// returns a back stack id or a negative number.
        /// </summary>
        public int Commit() { foreach (var step in steps) step(); steps.Clear(); return 0; }
    }

    /// <summary>Each page is a fragment, added to the pager through the fragment manager the first time the pager asks for it, and kept.</summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        protected FragmentPagerAdapter(FragmentManager fm) { manager = fm; }
        public abstract Fragment GetItem(int position);
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = manager.FindFragmentByTag(tag) ?? GetItem(position);
            if (!fragment.IsAdded) manager.BeginTransaction().Add(container.Id, fragment, tag).Commit();
            return fragment;
        }
        /// <summary>
        /// Android's adapter detaches the fragment here, destroying its view while the manager
        /// keeps it; this stub leaves fragment and view in place.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;
        public FragmentActivity() { }
        public FragmentActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    /// <summary>Asks for permissions: the answer (from <see cref="Denied"/>, granted otherwise) reaches the activity's OnRequestPermissionsResult on the UI thread.</summary>
    public class ActivityCompat : Java.Lang.Object
    {
        public static readonly HashSet<string> Denied = new HashSet<string>();
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => Content.ContextCompat.CheckSelfPermission(activity, p)).ToArray();
            activity.RunOnUiThread(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            lock (App.ActivityCompat.Denied) return App.ActivityCompat.Denied.Contains(permission) ? Permission.Denied : Permission.Granted;
        }
        public static Android.Graphics.Color GetColor(Context context, int id) => context.Resources.GetColor(id);
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>content://authority followed by the file's absolute path.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + new System.Uri(file.AbsolutePath).AbsolutePath);
    }
}
