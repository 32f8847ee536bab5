// Stand-in for Android.Support.V7.App: the app-compat activity with its support action bar, and the support alert dialog with its builder.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public AppCompatActivity() { }
        public AppCompatActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
    }

    /// <summary>The action bar over a toolbar: the title and the flags the app sets.</summary>
    public class ActionBar : Java.Lang.Object
    {
        public ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { Toolbar = toolbar; }
        public Android.Support.V7.Widget.Toolbar Toolbar { get; }
        public bool DisplayHomeAsUp { get; private set; }
        public bool DisplayShowTitle { get; private set; } = true;
        public int HomeAsUpIndicator { get; private set; }
        public bool IsShowing { get; private set; } = true;
        public void SetDisplayHomeAsUpEnabled(bool enabled) => DisplayHomeAsUp = enabled;
        public void SetDisplayShowTitleEnabled(bool enabled) => DisplayShowTitle = enabled;
        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;
        public void Hide() => IsShowing = false;
        public void Show() => IsShowing = true;
    }

    /// <summary>Opens and closes the start drawer when the home item is selected; the drawer calls its listener methods.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        readonly Android.Support.V4.Widget.DrawerLayout drawer;
        /// <summary>
        /// The activity and both description resources are ignored here, whereas the real toggle
        /// uses them for the indicator and its accessibility text.
        /// </summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { drawer = drawerLayout; }
        public bool DrawerIndicatorEnabled { get; set; } = true;
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
        /// <summary>
        /// Does nothing in this stub; the real toggle sets its indicator to match whether the
        /// drawer is open.
        /// </summary>
        public void SyncState() { }
        public void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled) return false;
            if (drawer.IsDrawerOpen((int)GravityFlags.Start)) drawer.CloseDrawer((int)GravityFlags.Start);
            else drawer.OpenDrawer((int)GravityFlags.Start);
            return true;
        }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Context context) : base(context) { }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { dialog.SetMessage(message?.ToString()); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton((int)DialogButtonType.Positive, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton((int)DialogButtonType.Negative, text, handler); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.SetItems(items, handler); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            /// <summary>
            /// Returns the one dialog made with the builder on every call, where the real builder
            /// makes a new dialog each time Create is called.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}
