/*
 * Launch screen that decides which activity opens first. It shrinks the logo for large font
 * scales, starts crash reporting, GAService and a GCM registration request, then reads the saved
 * user id, security key and auditor flag from default shared preferences. Outside the DALVIREN
 * locale, it goes to login when credentials are missing. An offline auditor with readable caches
 * goes to the job list, and everyone else waits for the server to confirm the key. In the DALVIREN
 * locale it logs in through a WebView and lets its page-finished handler choose the next activity.
 */
using System.Collections.Generic;
using Android.Net;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Android.Content.Res;
using Leviathan.Core.SL;

using Leviathan.Droid.Views;
using Android.Gms.Gcm;
using Android.Preferences;
using Android.Runtime;
using Android.Webkit;

namespace Leviathan.Droid
{

	[Activity(Theme = "@style/Theme.NoActionBar", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MainActivity : Activity
	{
		/// <summary>
		/// Read once when the activity object is built; a value of 1.3 turns a 130-pixel logo into
		/// 100 pixels below.
		/// </summary>
		private float fontScale = Resources.System.Configuration.FontScale;

		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Xamarin.Insights.Initialize(AppConfiguration.Get.Android_Crash_Reporting_Key, false);
			SetContentView(Resource.Layout.activity_main);

			ImageView imagem = FindViewById<ImageView>(Resource.Id.logo);
			// Only enlarged text shrinks the logo; the int cast truncates, so a width of 200 at
			// scale 1.5 gives 133.33 and then 133.
			if (fontScale > 1)
			{
				ViewGroup.LayoutParams parms = imagem.LayoutParameters;
				parms.Width = (int)(parms.Width / fontScale);
				parms.Height = (int)(parms.Height / fontScale);
				imagem.LayoutParameters = parms;
			}


			// ANDROID PLATFORM
			ServerConnection.CURRENT_PLATFORM = "ANDROID";

			GAService.GetGASInstance().Initialize();

			// gcm
			var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			var senderId = "YOUR_GCM_SENDER_ID";
			var intent = new Intent("com.google.android.c2dm.intent.REGISTER");
			intent.SetPackage("com.google.android.gsf");
			intent.PutExtra("app", PendingIntent.GetBroadcast(Application.Context, 0, new Intent(), 0));
			intent.PutExtra("sender", senderId);
			Application.Context.StartService(intent);

			// Missing entries come back as empty strings or false, which the checks below treat as
			// not logged in or not an auditor.
			var userId = prefs.GetString(LeviathanManager.USERID_KEY, "");
			var securityKey = prefs.GetString(LeviathanManager.SECURITY_KEY, "");
			var isAuditor = prefs.GetBoolean(LeviathanManager.ISAUDITOR_KEY, false);

			if (StaticHelper.Locale != ELocale.DALVIREN)
			{
				if (securityKey == "" || userId == "")
				{
					//user is not auth
					StartActivity(typeof(LoginActivity));
				}
				else
				{
					// Only auditors may skip the server check, and only when there is no active
					// connection.
					if (isAuditor == true)
					{
						ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
						NetworkInfo activeNetwork = cm.ActiveNetworkInfo;

						if ((activeNetwork == null || !activeNetwork.IsConnected))
						{
							var locationsFileName = LeviathanManager.GetCachedLocationsFileName(userId);
							var profileFileName = LeviathanManager.GetCachedProfilesFileName(userId);
							var guestFileName = LeviathanManager.GetCachedGuestsFileName(userId);

							// Each cache file must exist and also deserialize; a
							// JsonReaderException from any of the three falls through to the
							// server check instead of opening the job list.
							if (FileManager.CheckItemExists(locationsFileName) && FileManager.CheckItemExists(profileFileName) && FileManager.CheckItemExists(guestFileName))
							{
								try
								{
									await FileManager.GetItem<List<CompanyLocation>>(locationsFileName);
									await FileManager.GetItem<List<AuditProfile>>(profileFileName);
									await FileManager.GetItem<List<Guest>>(guestFileName);
									StartActivity(typeof(JobListActivity));
									return;
								}
								catch (Newtonsoft.Json.JsonReaderException)
								{ }
							}
						}
					}


                    // Reached when online, or offline when a cache is missing or unreadable; a
                    // false result sends the user back to login.
                    var validSecurityKey = await LeviathanManager.GetSecurityKeyValidity(securityKey, StaticHelper.Locale);
                   
                    if (validSecurityKey)
                    {
						LocaleConfiguration.SetLocale(StaticHelper.Locale);

                        StartActivity(typeof(JobListActivity));
                    }
                    else {
                        StartActivity(typeof(LoginActivity));
                    }
				}
			}
			else
			{
				LocaleConfiguration.SetLocale(ELocale.DALVIREN);

				var username = prefs.GetString(LocaleConfiguration.Get.UsernameKey, "");
				var dalvirenPassword = prefs.GetString(LeviathanManager.PASSWORD_DALVIREN_KEY, "");

				if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(dalvirenPassword))
				{
					StartActivity(typeof(LoginActivity));
					return;
				}

				// Captured by the handler below and shared across every page load, it records
				// whether the login script has already been injected.
				bool dalvirenLoginRequestSent = false;

				WebView dalvirenWebView = FindViewById<WebView>(Resource.Id.webview);


				dalvirenWebView.Settings.JavaScriptEnabled = true;
				dalvirenWebView.Settings.DomStorageEnabled = true;
				DalvirenWebViewClient webViewClient = new DalvirenWebViewClient();
				dalvirenWebView.SetWebViewClient(webViewClient);

				dalvirenWebView.LoadUrl(ServerConnection.DALVIREN_LOGIN_URL);

				webViewClient.PageLoadFinished += (_url) =>
				{
					System.Uri loginUri = new System.Uri(ServerConnection.DALVIREN_LOGIN_URL);
					System.Uri callbackUri = new System.Uri(_url);

					// Only URL paths are compared. A non-login path after the script ran opens
					// DalvirenActivity, and before it clears cookies and reloads the login page.
					// The login path the first time injects the script, and after that opens
					// LoginActivity.
					if (callbackUri.AbsolutePath != loginUri.AbsolutePath)
					{
						if (dalvirenLoginRequestSent)
						{
							LocaleConfiguration.SetLocale(StaticHelper.Locale);

							StartActivity(typeof(DalvirenActivity));

							Finish();
						}
						else {


							StaticHelper.ClearCookies();

							dalvirenWebView.LoadUrl(ServerConnection.DALVIREN_LOGIN_URL);
						}
					}
					else
					{

						if (!dalvirenLoginRequestSent)
						{
							StaticHelper.RunJs(dalvirenWebView, StringManager.GetDalvirenLoginScript(username, dalvirenPassword));
							dalvirenLoginRequestSent = true;
						}
						else
						{
							if (callbackUri.AbsolutePath == loginUri.AbsolutePath)
							{
								StartActivity(typeof(LoginActivity));
							}
						}
					}
				};
			}
		}
	}
}
