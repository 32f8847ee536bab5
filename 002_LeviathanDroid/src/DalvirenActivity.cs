/*
 * Hosts the DALVIREN site in a WebView and signs the user in by script whenever the site lands on
 * its login page. OnCreate wires everything up: a side drawer with language and logout buttons,
 * analytics and crash reporting tied to the stored username, and WebView client events. Those
 * events hide the view while the login page loads and inject the credentials once per visit. The
 * download listener's last request is kept in fields so OnRequestPermissionsResult can restart it
 * after the requested permission is granted. Rotation does not recreate the activity, so
 * OnConfigurationChanged repeats the landscape handling that OnCreate applies at start.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.SL;
using Leviathan.Droid.Views;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Leviathan.Droid {
    /// <summary>
    /// Declaring Orientation and ScreenSize changes makes rotation call OnConfigurationChanged
    /// instead of restarting the activity, so the WebView keeps its page and session.
    /// </summary>
    [Activity (Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.User, 
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DalvirenActivity : AppCompatActivity {
        private DrawerLayout _drawer;
        /// <summary>
        /// Kept in step by the toggle's open and close events, so that turning to landscape can
        /// close an open drawer.
        /// </summary>
        private bool isDrawerOpen;
        private MyActionBarDrawerToggle _drawerToggle;
        private RelativeLayout _drawerRelativeLayout;
        private LinearLayout _drawerListView;
        private WebView dalvirenWebView;
        private DalvirenWebViewClient dalvirenWebViewClient;
        private DalvirenDownloadListener dalvirenDownloadListener;
        /// <summary>
        /// These four fields hold the last request from DownloadStarting. They stay null until a
        /// download is first attempted, and each new request overwrites them.
        /// </summary>
        private string currentDownloadUrl;
        private string currentDownloadUserAgent;
        private string currentDownloadContentDisposition;
        private string currentDownloadMimeType;
        /// <summary>
        /// Set once the login script has run and cleared when any other page finishes loading, so
        /// the script is injected at most once per visit to the login page.
        /// </summary>
        private bool dalvirenLoginRequestSent;
        private TextView drawerLanguageButton;
        private Button logoutButton;
        /// <summary>
        /// Request code for LanguageActivity; OnActivityResult refreshes the drawer labels only for
        /// results carrying this code.
        /// </summary>
        private const int LANGUAGE_ID = 1675;
        
        protected override async void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.activity_webview);
            // Applies the saved locale before the drawer labels below are filled from
            // StringManager.
            LocaleConfiguration.SetLocale (StaticHelper.Locale);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menu);

            var sharedPrefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (Android.App.Application.Context);
            // Read once and captured by the page-load handler, so every automatic login in this
            // activity uses this value; it is empty when nothing is stored.
            var username = sharedPrefs.GetString(LocaleConfiguration.Get.UsernameKey, "");
            var dictionary = new Dictionary<string, string> { { "Locale", StaticHelper.Locale.ToString () }, { "Username", username } };
            // The activity can be created again in the same process, so initialization happens
            // only once, while Identify runs on every creation.
            if (!Xamarin.Insights.IsInitialized) {
                Xamarin.Insights.Initialize (AppConfiguration.Get.Android_Crash_Reporting_Key);
            }
            Xamarin.Insights.Identify(username, dictionary);

            // Side menu drawer
            this._drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            _drawerRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.drawerRelativeLayout);
            _drawerListView = FindViewById<LinearLayout>(Resource.Id.drawer);
            _drawer.SetDrawerShadow (Resource.Drawable.drawer_shadow, (int) GravityFlags.Start);

            _drawerToggle = new MyActionBarDrawerToggle (
                this,
                this._drawer,
                Resource.String.lbl_drawer_opened,
                Resource.String.lbl_drawer_closed
            );
            _drawerToggle.DrawerClosed += (object sender, ActionBarDrawerEventArgs args) =>
            {
                this.isDrawerOpen = false;
            };
            
            _drawerToggle.DrawerOpened += (object sender, ActionBarDrawerEventArgs args) =>
            {
                GAService.GetGASInstance ().Track_App_Event (AnalyticsManager.GetMenuOpenedEvent (StaticHelper.Locale));
                this.isDrawerOpen = true;
            };
            this._drawer.SetDrawerListener(this._drawerToggle);
            
            // language
            drawerLanguageButton = FindViewById<TextView>(Resource.Id.btn_language);
            drawerLanguageButton.Text = StringManager.Language;
            drawerLanguageButton.Enabled = true;
            drawerLanguageButton.Visibility = ViewStates.Visible;
            // The result comes back in OnActivityResult under LANGUAGE_ID.
            drawerLanguageButton.Click += (object sender, System.EventArgs args) => {
                StartActivityForResult(typeof(LanguageActivity), LANGUAGE_ID);
            };

            // logout
            logoutButton = FindViewById<Button>(Resource.Id.logoutButton);
            logoutButton.Text = StringManager.DrawerLogout;
            logoutButton.Click += (sender, e) => Logout(sharedPrefs);

            // DALVIREN
            dalvirenDownloadListener = new DalvirenDownloadListener(this);
            // Only stores the request, so OnRequestPermissionsResult can hand it to StartDownload
            // once permission is granted.
            dalvirenDownloadListener.DownloadStarting += (url, userAgent, contentDisposition, mimetype) => {
                currentDownloadUrl = url;
                currentDownloadUserAgent = userAgent;
                currentDownloadContentDisposition = contentDisposition;
                currentDownloadMimeType = mimetype;
            };

            dalvirenWebView = FindViewById<WebView>(Resource.Id.web_view);
            dalvirenWebView.Settings.JavaScriptEnabled = true;
            // Multiple windows are enabled; which window is shown depends on
            // DalvirenWebChromeClient.
            dalvirenWebView.Settings.SetSupportMultipleWindows(true);
            dalvirenWebViewClient = new DalvirenWebViewClient();
            dalvirenWebViewClient.PageLoadFinished += (_url) => {
                // Only paths are compared, so a URL with the login page's path matches even with
                // extra query parameters or a different host.
                var loginUrl = new Uri(ServerConnection.DALVIREN_LOGIN_URL);
                if (new Uri(_url).AbsolutePath == loginUrl.AbsolutePath) {
                    // If the login page loads again after the script ran, nothing is injected; the
                    // flag resets only when some other page finishes loading.
                    if (dalvirenLoginRequestSent) return;
                    // The password is read fresh on each login-page load and is empty if none is
                    // stored.
                    var pwd = sharedPrefs.GetString(LeviathanManager.PASSWORD_DALVIREN_KEY, "");
                    DoLoginViaWebView(username, pwd);
                } else {
                    dalvirenLoginRequestSent = false;
                    // Reveals the view that PageLoadStarted hid, once a non-login page has
                    // finished loading.
                    if (dalvirenWebView.Visibility != ViewStates.Visible) {
                        dalvirenWebView.Visibility = ViewStates.Visible;
                    }
                }
            };
            dalvirenWebViewClient.PageLoadStarted += (_url) => {
                var loginUrl = new Uri(ServerConnection.DALVIREN_LOGIN_URL);
                if (new Uri(_url).AbsolutePath == loginUrl.AbsolutePath) {
                    // Hidden while the login page loads, so the form and the scripted sign-in are
                    // not shown; it stays hidden until a different page finishes.
                    dalvirenWebView.Visibility = ViewStates.Invisible;
                }
            };
            dalvirenWebView.SetWebViewClient(dalvirenWebViewClient);
            dalvirenWebView.SetWebChromeClient(new DalvirenWebChromeClient());
            dalvirenWebView.SetDownloadListener(dalvirenDownloadListener);
            dalvirenWebView.LoadUrl(ServerConnection.DALVIREN_HOMEPAGE_URL);

            // portrait mode only
            var coordinatorLayout = FindViewById<CoordinatorLayout>(Resource.Id.main_content);
            // Main content is hidden in landscape. OnConfigurationChanged reapplies this rule
            // because rotation does not run OnCreate again.
            coordinatorLayout.Visibility = Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape
                ? ViewStates.Gone : ViewStates.Visible;
        }

        protected override async void OnActivityResult (int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult (requestCode, resultCode, data);
            // The drawer is closed for every returning result, not just the language screen's.
            if (_drawer != null)
                _drawer.CloseDrawer ((int) GravityFlags.Start);
            // LanguageActivity reports Ok whenever it is left by back or up, so the labels refresh
            // on every normal return, whether or not the language changed.
            if (requestCode == LANGUAGE_ID && resultCode == Result.Ok)
            {
                drawerLanguageButton.Text = StringManager.Language;
                logoutButton.Text = StringManager.DrawerLogout;
            }
        }
        
        void DoLoginViaWebView (string username, string password) {
            StaticHelper.RunJs(dalvirenWebView, StringManager.GetDalvirenLoginScript(username, password));
            // Set right after handing the script to RunJs; it records that the script was
            // injected, not that sign-in succeeded.
            dalvirenLoginRequestSent = true;
        }

        /// <summary>
        /// Clears cookies and the stored security key, user id and password, then starts
        /// LoginActivity. Finish removes this activity, so back cannot return to the signed-out web
        /// view.
        /// </summary>
        void Logout(ISharedPreferences sharedPrefs) {
            StaticHelper.ClearCookies();
            var editor = sharedPrefs.Edit();
            editor.PutString(LeviathanManager.SECURITY_KEY, "");
            editor.PutString(LeviathanManager.USERID_KEY, "");
            editor.PutString(LeviathanManager.PASSWORD_DALVIREN_KEY, "");
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background.
            editor.Apply();
            StartActivity(typeof(LoginActivity));
            Finish();
        }

        public override void OnRequestPermissionsResult (int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == StaticHelper.PERMISSION_CODE_DALVIREN_PDF) {
                // Only the first grant result is checked. A denial, or an empty array as when the
                // request is interrupted, shows a toast instead.
                if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    dalvirenDownloadListener.StartDownload(currentDownloadUrl, currentDownloadUserAgent, currentDownloadContentDisposition, currentDownloadMimeType);
                else
                    StaticHelper.ShowToast (this, StringManager.Permission_Error_Message("file"));
            }
        }

        public override void OnBackPressed() {
            // Steps back through the web history first. With no history left, the task moves to
            // the background instead of finishing, so the page and session survive.
            if (dalvirenWebView.CanGoBack()) {
                dalvirenWebView.GoBack();
            }
            else
                MoveTaskToBack(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            // The toggle handles the home button, opening or closing the drawer.
            if (_drawerToggle.OnOptionsItemSelected(item))
                return true;
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnPostCreate (Bundle savedInstanceState) {
            base.OnPostCreate (savedInstanceState);
            // Syncs the toggle's indicator with the drawer state once any saved state has been
            // restored.
            if (_drawerToggle != null)
                _drawerToggle.SyncState ();
        }

        public override void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) {
            base.OnConfigurationChanged (newConfig);
            _drawerToggle.OnConfigurationChanged (newConfig);
            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape) 
            {
                // An open drawer is closed on turning to landscape, where the main content is
                // hidden.
                if (isDrawerOpen)
                    _drawer.CloseDrawer((int) GravityFlags.Start);
            }
            var coordinatorLayout = FindViewById<CoordinatorLayout>(Resource.Id.main_content);
            coordinatorLayout.Visibility = newConfig.Orientation == Android.Content.Res.Orientation.Landscape
                ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
