/*
 * Holds shared, process-wide helpers for the Android app: permission request codes and permission
 * sets, a lazily sized image memory cache, the active region locale and the message catalog
 * language, video upload to blob storage, and small view, keyboard, cookie and icon lookups. The
 * locale flows through one path: the Locale getter loads a stored value from shared preferences or
 * asks SetDefaultLocale for one based on the device country, and both routes pass through
 * SetLocaleToFirstEnabled so only an enabled picker option can become active. The Locale setter
 * then pushes the value to the core layer and persists it, so later reads and later launches see
 * the same choice. Language is separate state: SetLanguage loads a catalog asset into
 * StringManager and stores its code, and SetDefaultLanguage replays the stored code at startup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Android.Widget;
using Microsoft.WindowsAzure.Storage.Blob;
using Android.Preferences;
using Android.Content;
using Leviathan.Core.BL.Managers;
using Android.Support.V7.Widget;
using Android.Views;
using Android.App;
using Newtonsoft.Json;
using Android.Webkit;
using Android.OS;

namespace Leviathan.Droid
{
    public static class StaticHelper
    {
        /// <summary>
        /// Request codes are the distinct values 1 through 9, so a permission result callback can
        /// tell which request it is answering by the code alone.
        /// </summary>
        public static readonly int PERMISSION_CODE_LOCATION = 1;
        public static readonly int PERMISSION_CODE_EXTERNAL_PDF = 2;
        public static readonly int PERMISSION_CODE_GALLERY = 3;
        public static readonly int PERMISSION_CODE_GALLERYVIDEO = 4;
        public static readonly int PERMISSION_CODE_CAMERA = 5;
        public static readonly int PERMISSION_CODE_CAMERAVIDEO = 6;
        public static readonly int PERMISSION_CODE_EXTERNAL_IMAGE = 7;
        public static readonly int PERMISSION_CODE_RECORD_AUDIO = 8;
        public static readonly int PERMISSION_CODE_DALVIREN_PDF = 9;

        /// <summary>
        /// Coarse and fine location are asked for together, so one request code covers both.
        /// </summary>
        public static string[] PermissionsLocation =
        {
          Android.Manifest.Permission.AccessCoarseLocation,
          Android.Manifest.Permission.AccessFineLocation
        };

        public static string[] PermissionWriteExternal =
        {
            Android.Manifest.Permission.WriteExternalStorage
        };

        public static string[] PermissionReadExternal =
        {
            Android.Manifest.Permission.ReadExternalStorage
        };

        public static string[] PermissionCamera =
        {
            Android.Manifest.Permission.Camera
        };

        public static string[] PermissionRecordAudio =
        {
            Android.Manifest.Permission.RecordAudio
        };


        /// <summary>
        /// Built on first read of MemoryCache rather than at type load, so the runtime memory limit
        /// is read only when the cache is first needed.
        /// </summary>
        private static MemoryLimitedLruCache _memoryCache = null;
        public static MemoryLimitedLruCache MemoryCache
        {
            get
            {
                if (_memoryCache != null)
                {
                    return _memoryCache;
                }
                // MaxMemory is in bytes and is divided by 1024, so the size handed to the cache is
                // in kilobytes; a 256 MB heap gives 262144 KB, and one eighth of that is 32768 KB.
                int maxMemory = (int)(Java.Lang.Runtime.GetRuntime().MaxMemory() / 1024);
                // Use 1/8th of the available memory for this memory cache.
                _memoryCache = new MemoryLimitedLruCache(maxMemory / 8);
                return _memoryCache;
            }
        }

        /// <summary>
        /// Shared, mutable list that starts empty rather than null, so readers can iterate it
        /// before any jobs have been loaded.
        /// </summary>
        public static List<Core.BL.Job> currentJobList = new List<Core.BL.Job>();

        /// <summary>
        /// None marks "not yet resolved"; the getter treats it as a signal to load or choose a
        /// locale.
        /// </summary>
        private static ELocale _locale = ELocale.None;
        public static ELocale Locale
        {
            get
            {
                // Once resolved, the cached value is returned without touching shared preferences
                // again.
                if (_locale != ELocale.None)
                {
                    return _locale;
                }
                    // attempt to pull locale from shared preferences
                    int localeFromPref = (int)PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("Locale", (int)ELocale.None);
                    ELocale pulledELocale = ELocale.None;
                    // Guards against a stored integer that no longer matches an ELocale member;
                    // such a value is treated the same as nothing stored and leads to the
                    // device-country default.
                    if (Enum.IsDefined(typeof(ELocale), localeFromPref))
                    {
                        pulledELocale = (ELocale)localeFromPref;
                    }
                    if (pulledELocale == ELocale.None)
                    {
                        // Picks a locale from the device country; that path also goes through the
                        // setter, so _locale is filled in before the return below.
                        SetDefaultLocale();
                    }
                    else
                    {
                        // A stored locale is passed through the picker mapping so that a region no
                        // longer enabled falls back to the first enabled option instead of being
                        // restored as is.
                        SetLocaleToFirstEnabled(ConvertLocaleToPickerOption(pulledELocale));
                    }
                return _locale;
            }
            set
            {
                _locale = value;
                // The core layer is told first, then the choice is written to shared preferences
                // under the same "Locale" key the getter reads.
                Core.LocaleConfiguration.SetLocale(_locale);


                // Store data in shared preferences, so that we know what we logged in with last time!
                ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit();
                // Reads back through the getter, which returns the value just assigned whenever it
                // is not None, so the stored integer matches _locale.
                editor.PutInt("Locale", (int)Locale);
                editor.Apply();
            }
        }

        /// <summary>
        /// Assigns through the Locale setter, so the outcome is both applied and persisted. When
        /// the requested option is not enabled, the first enabled option wins: with enabled options
        /// [US, UK], a request for Germany yields ELocale.US. First() throws if no picker options
        /// are enabled.
        /// </summary>
        private static void SetLocaleToFirstEnabled(EPickerOption pickerOption)
        {
            Locale = LeviathanApplication.EnabledPickerOptions.Contains(pickerOption) ?
                ConvertPickerOptionToLocale(pickerOption) : ConvertPickerOptionToLocale(LeviathanApplication.EnabledPickerOptions.First());
        }

        private static ELocale ConvertPickerOptionToLocale(EPickerOption pickerOption)
        {
            // Picker options not listed here map to None.
            switch (pickerOption)
            {
                // UK, GermanyUK and CLIENT all give ELocale.UK, so the reverse mapping can return
                // only one of them and uses UK.
                case EPickerOption.UK:
                case EPickerOption.GermanyUK:
                case EPickerOption.CLIENT:
                    return ELocale.UK;
                case EPickerOption.US:
                    return ELocale.US;
                case EPickerOption.NY:
                    return ELocale.NY;
                case EPickerOption.DALVIREN:
                    return ELocale.DALVIREN;
                case EPickerOption.Germany:
                    return ELocale.DE;
                case EPickerOption.India:
                    return ELocale.IN;
                default:
                    return ELocale.None;
            }
        }

        /// <summary>
        /// A stored UK always comes back as EPickerOption.UK, never GermanyUK or CLIENT, so if only
        /// GermanyUK is enabled a saved UK is not found in the enabled list and falls back to the
        /// first enabled option.
        /// </summary>
        private static EPickerOption ConvertLocaleToPickerOption(ELocale locale)
        {
            switch (locale)
            {
                case ELocale.None:
                    return EPickerOption.None;
                case ELocale.UK:
                    return EPickerOption.UK;
                case ELocale.US:
                    return EPickerOption.US;
                case ELocale.NY:
                    return EPickerOption.NY;
                case ELocale.DALVIREN:
                    return EPickerOption.DALVIREN;
                case ELocale.DE:
                    return EPickerOption.Germany;
                case ELocale.IN:
                    return EPickerOption.India;
                default:
                    return EPickerOption.None;
            }
        }

        public static int INPUT_MARGIN_BOTTOM = 8;

        /// <summary>
        /// Loads a gettext-style catalog from the app assets, for example "en" opens
        /// "locales/en/LC_MESSAGES/Messages.mo". If the asset is missing, Open throws before
        /// anything is saved, so the stored language code only ever changes after a successful
        /// load.
        /// </summary>
        public static void SetLanguage(Context context, string languageCode)
        {
            using (var stream = context.Assets.Open("locales/" + languageCode + "/LC_MESSAGES/Messages.mo"))
            {
                // The asset is copied into memory and rewound before StringManager reads it; both
                // streams are disposed once SetCatalog returns.
                using (var mo = ReadFully(stream))
                {
                    StringManager.SetCatalog(mo);
                }
                
            }

            // Store data in shared preferences, so that we know what we logged in with last time!
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit();
            editor.PutString("LANGUAGE_CODE", languageCode);
            editor.Apply();
        }

        public static void SetDefaultLanguage(Context context)
        {
            // With no stored code the default is "en", so the first launch loads the English
            // catalog.
            string languageCode = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString("LANGUAGE_CODE", "en");
            SetLanguage(context, languageCode); 
        }

        /// <summary>
        /// Copies the whole input in 16 KB chunks until Read returns 0; a 40 KB asset is read as
        /// 16, 16 and 8 KB, then a final 0 ends the loop.
        /// </summary>
        private static MemoryStream ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            MemoryStream ms = new MemoryStream();
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }
            // Rewinds to the start so the caller reads the copied data from the beginning instead
            // of at its end.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Activity request codes 10 and 11 sit above the permission codes 1 through 9, so results
        /// from both kinds of request can share one numbering.
        /// </summary>
        public static readonly int CODE_MEDIA_ACTIVITY = 10;
        public static readonly int CODE_SPEECH_TO_TEXT_ACTIVITY = 11;
        public static readonly string FILE_PROVIDER = "com.telritec.leviathan.provider";

        // Returns video URL
        public static async Task<string> UploadVideoToAzure(string videoFilePath, string videoFileName)
        {
            // Any failure, whether a bad URL, a missing file or a network error, is turned into a
            // null return, so callers must check for null instead of catching.
            try
            {
                // The container is addressed straight from the configured SAS URL, so no account
                // key is needed; the SAS in that URL grants the upload.
                var container = new CloudBlobContainer(new Uri(Core.AppConfiguration.Get.AzureSASUrl));            

 
                // The blob is named after the supplied file name, so uploading twice with the same
                // name writes to the same blob.
                var blobVideo = container.GetBlockBlobReference(videoFileName);
                // Set before the upload so the stored blob is served as MP4 video.
                blobVideo.Properties.ContentType = "video/mp4";
                await blobVideo.UploadFromFileAsync(videoFilePath);
                // The returned link is the blob URI with the container's SAS token appended, so it
                // can be opened without other credentials.
                return String.Format("{0}{1}", blobVideo.Uri.ToString(), blobVideo.ServiceClient.Credentials.SASToken);

            }
            catch (Exception)
            {
                return null;
            }
        }

        public static readonly string PDF_PROVIDER = "content://com.telritec.leviathan.pdfprovider/";

        /// <summary>
        /// Extension method; shows for the long duration and returns the toast so a caller can
        /// cancel it early.
        /// </summary>
        public static Toast ShowToast(this Context context, string text)
        {
            Toast toast = Toast.MakeText(context, text, ToastLength.Long);
            toast.Show();
            return toast;
        }

        /// <summary>
        /// Looks up the toolbar and then its title view by resource id; if either is absent in the
        /// activity's layout, the call does nothing.
        /// </summary>
        public static void SetActionBarTitle(this Activity activity, string title)
        {
            Android.Support.V7.Widget.Toolbar toolbar = activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                TextView tvTitle = toolbar.FindViewById<TextView>(Resource.Id.tbtitle);
                if (tvTitle != null)
                {
                    tvTitle.Text = title;
                }
            }
        }

        /// <summary>
        /// Mirrors SetActionBarTitle and returns "Unknown" when the toolbar or its title view is
        /// not in the layout.
        /// </summary>
        public static string GetActionBarTitle(Activity activity)
        {
            Android.Support.V7.Widget.Toolbar toolbar = activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                TextView tvTitle = toolbar.FindViewById<TextView>(Resource.Id.tbtitle);
                if (tvTitle != null)
                {
                    return tvTitle.Text;
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// Only the country part of the device locale is used: US and Canada choose the US option,
        /// and every other country chooses GermanyUK, which resolves to ELocale.UK. Either choice
        /// still falls back to the first enabled option when it is not enabled.
        /// </summary>
        public static void SetDefaultLocale()
        {
            string country = Android.App.Application.Context.Resources.Configuration.Locale.Country;

            if (country == "US" || country == "CA")
            {
                SetLocaleToFirstEnabled(EPickerOption.US);
            }
            else
            {
                SetLocaleToFirstEnabled(EPickerOption.GermanyUK);
            }
        }

        public static string Username_Value
        {
            get
            {
                // Reading Locale here can trigger the full load-or-default path if no locale has
                // been resolved yet.
                return StringManager.GetUsernameHint(Locale);
            }
        }
        public static string Currency_Symbol
        {
            get
            {
                // Only UK gets the pound sign; every other locale, including DE and IN, gets the
                // dollar sign.
                switch (Locale)
                {
                    case ELocale.UK:
                        return "£";
                    default:
                        return "$";
                }
            }
        }

        public static string GetDateFormat(Context context)
        {
            // Falls back to "MM/dd/yyyy" when the platform gives no format or an empty pattern.
            Java.Text.DateFormat dateFormat = Android.Text.Format.DateFormat.GetDateFormat(context);
            if (dateFormat == null)
            {
                return "MM/dd/yyyy";
            }

            // The cast assumes the platform returns a SimpleDateFormat; the localized pattern uses
            // the pattern letters of the current locale.
            string dFormat = ((Java.Text.SimpleDateFormat)dateFormat).ToLocalizedPattern();

            if (string.IsNullOrEmpty(dFormat))
            {
                return "MM/dd/yyyy";
            }

            return dFormat;
        }

        /// <summary>
        /// Scales by the device density: at a density of 2.0, 8 dp becomes 16 pixels.
        /// </summary>
        public static float ConvertDPtoPixel(Context context ,float dp)
        {
            Android.Util.DisplayMetrics dMetrics = context.Resources.DisplayMetrics;
            return  Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, dp, dMetrics);
        }

        /// <summary>
        /// The view with parentID must contain children with the ids inputTitle, inputView and
        /// dividerView; each lookup is used without a null check. Every call adds another
        /// TextChanged handler, so wiring the same field twice makes changedAction run twice per
        /// edit.
        /// </summary>
        public static void HandleTitleInputPair(View view, int parentID, string title, string hint, Action<string> changedAction, bool showDivider, Android.Text.InputTypes inputType = Android.Text.InputTypes.ClassText)
        {
            View input = view.FindViewById<View>(parentID);

            TextView tvTitle = input.FindViewById<TextView>(Resource.Id.inputTitle);
            EditText inputView = input.FindViewById<EditText>(Resource.Id.inputView);


            View divider = input.FindViewById<View>(Resource.Id.dividerView);
            divider.Visibility = showDivider ? ViewStates.Visible : ViewStates.Gone;
            tvTitle.Text = title;
            inputView.Hint = hint;
            inputView.InputType = inputType;
            inputView.TextChanged += (sender, e) =>
                {
                    changedAction( e.Text.ToString());
                    // Clears any colour filter on the field's background as soon as the user edits
                    // it, so a tint placed on the field is removed while typing.
                    inputView.Background.ClearColorFilter();
                };
        }

        /// <summary>
        /// Same layout contract as HandleTitleInputPair, but the background tint is left alone on
        /// edits and the text is shown masked.
        /// </summary>
        public static void HandleTitlePasswordInputPair(View view, int parentID, string title, string hint, Action<string> changedAction, bool showDivider, Android.Text.InputTypes inputType = Android.Text.InputTypes.ClassText)
        {
            View input = view.FindViewById<View>(parentID);

            TextView tvTitle = input.FindViewById<TextView>(Resource.Id.inputTitle);
            EditText inputView = input.FindViewById<EditText>(Resource.Id.inputView);

            View divider = input.FindViewById<View>(Resource.Id.dividerView);
            divider.Visibility = showDivider ? ViewStates.Visible : ViewStates.Gone;
            tvTitle.Text = title;
            inputView.Hint = hint;
            inputView.InputType = inputType;
            inputView.TextChanged += (sender, e) =>
                {
                    changedAction(e.Text.ToString());
                    
                };
            // The masking transformation is applied after InputType has been assigned.
            inputView.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();

        }

        /// <summary>
        /// Password field variant that keeps the EditText's existing input type, masks the text and
        /// makes the keyboard action button Done.
        /// </summary>
        public static void HandleTitleInputPairForPassword(View view, int parentID, string title, string hint, Action<string> changedAction, bool showDivider)
        {            
            View input = view.FindViewById<View>(parentID);
            TextView tvTitle = input.FindViewById<TextView>(Resource.Id.inputTitle);
            EditText inputView = input.FindViewById<EditText>(Resource.Id.inputView);

            View divider = input.FindViewById<View>(Resource.Id.dividerView);
            divider.Visibility = showDivider ? ViewStates.Visible : ViewStates.Gone;
            inputView.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();

            tvTitle.Text = title;
            inputView.Hint = hint;
            inputView.TextChanged += (sender, e) =>
            {

                changedAction(e.Text.ToString());
            };

            inputView.ImeOptions = Android.Views.InputMethods.ImeAction.Done;

        }

        /// <summary>
        /// Only null or empty input fails; a string of spaces passes. On failure a toast naming the
        /// field is shown before false is returned.
        /// </summary>
        public static bool CheckForValidity(Context context, string input, string name)
        {
            if (string.IsNullOrEmpty(input))
            {
                StaticHelper.ShowToast(context, StringManager.Name_Empty(name));
                return false;
            }

            return true;
        }

        public static void CloseKeyboard(Activity activity)
        {
            // With nothing focused there is no window token to pass, so the keyboard is left as it
            // is.
            var view = activity.CurrentFocus;
            if (view != null)
            {
                Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                // Focus is cleared as well, so the field does not reopen the keyboard straight
                // away.
                view.ClearFocus();
            }
        }

        public static void RunJs(WebView webView, string js)
        {
            // The script runs through a javascript: URL, so any value it produces is not returned
            // to the caller.
            webView.LoadUrl("javascript:" + js);
        }


        /// <summary>
        /// Removes all cookies and session cookies, then writes the change out: Flush on Lollipop
        /// and later, CookieSyncManager on older versions.
        /// </summary>
        public static void ClearCookies()
        {
            var cookieManager = CookieManager.Instance;
            cookieManager.RemoveAllCookie();
            cookieManager.RemoveSessionCookie();

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                cookieManager.Flush();
            }
            else
            {
                CookieSyncManager.Instance.Sync();
            }
        }

        public static void InitializeRobotoView(Context context, Android.Util.IAttributeSet attrs, TextView textView)
        {
            // Reads only the RobotoTextView attributes actually set in the layout, so a view
            // without a typeface attribute keeps its current font.
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.RobotoTextView);

            int count = typedArray.IndexCount;
            for (int i = 0; i < count; ++i)
            {
                int attr = typedArray.GetIndex(i);
                if (attr == Resource.Styleable.RobotoTextView_typeface)
                {
                    string fontName = typedArray.GetString(attr);
                    // "Medium" and "Bold" pick matching font assets; any other value, including a
                    // missing string, gets Roboto-Regular.
                    if (fontName == "Medium")
                    {
                        textView.Typeface = Android.Graphics.Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Medium.ttf");
                    }
                    else if (fontName == "Bold")
                    {
                        textView.Typeface = Android.Graphics.Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Bold.ttf");
                    }
                    else
                    {
                        textView.Typeface = Android.Graphics.Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Regular.ttf");
                    }

                }
            }
        }

        #region Drawables
        /// <summary>
        /// Maps an icon file name to its drawable resource; names are matched exactly, including
        /// case and the ".png" suffix, and any unknown name gets the AutoService icon.
        /// </summary>
        public static int GetDrawableIDByIconName(string iconName)
        {
            switch (iconName)
            {
                case "Airport.png":
                    return Resource.Drawable.Airport;
                case "AuditNoPicturesRequired.png":
                    return Resource.Drawable.AuditNoPicturesRequired;
                case "AuditPicturesRequired.png":
                    return Resource.Drawable.AuditPicturesRequired;
                case "AutoService.png":
                    return Resource.Drawable.AutoService;
                case "Banking.png":
                    return Resource.Drawable.Banking;
                case "BankingTelephoneShop.png":
                    return Resource.Drawable.BankingTelephoneShop;
                case "ChildCare.png":
                    return Resource.Drawable.ChildCare;
                case "Coffee.png":
                    return Resource.Drawable.Coffee;
                case "ConvenienceStore.png":
                    return Resource.Drawable.ConvenienceStore;
                case "FastCasual.png":
                    return Resource.Drawable.FastCasual;
                case "FastFood.png":
                    return Resource.Drawable.FastFood;
                case "Florist.png":
                    return Resource.Drawable.Florist;
                case "FrozenDessertBeverage.png":
                    return Resource.Drawable.FrozenDessertBeverage;
                case "Gaming.png":
                    return Resource.Drawable.Gaming;
                case "GasStation.png":
                    return Resource.Drawable.GasStation;
                case "Grocery.png":
                    return Resource.Drawable.Grocery;
                case "Health.png":
                    return Resource.Drawable.Health;
                case "HomeImprovement.png":
                    return Resource.Drawable.HomeImprovement;
                case "Hotel.png":
                    return Resource.Drawable.Hotel;
                case "IncomeTaxService.png":
                    return Resource.Drawable.IncomeTaxService;
                case "Misc.png":
                    return Resource.Drawable.Misc;
                case "Night_Club.png":
                    return Resource.Drawable.Night_Club;
                case "Pharmacy.png":
                    return Resource.Drawable.Pharmacy;
                case "Pizza.png":
                    return Resource.Drawable.Pizza;
                case "Pub.png":
                    return Resource.Drawable.Pub;
                case "Restaurant.png":
                    return Resource.Drawable.Restaurant;
                case "Retail.png":
                    return Resource.Drawable.Retail;
                case "Survey.png":
                    return Resource.Drawable.Survey;
                case "TelephoneShop.png":
                    return Resource.Drawable.TelephoneShop;
                case "Travel.png":
                    return Resource.Drawable.Travel;
                case "WirelessRetail.png":
                    return Resource.Drawable.WirelessRetail;
                case "MovieTheatre.png":
                    return Resource.Drawable.MovieTheatre;
                default:
                    return Resource.Drawable.AutoService;
            }
        }
        /// <summary>
        /// Same matching as GetDrawableIDByIconName but for the "Pin" prefixed names; an unknown
        /// name gets PinAirport.
        /// </summary>
        public static int GetPinDrawableIDByIconName(string iconName)
        {
            switch (iconName)
            {
                case "PinAirport.png":
                    return Resource.Drawable.PinAirport;
                case "PinAuditNoPicturesRequired.png":
                    return Resource.Drawable.PinAuditNoPicturesRequired;
                case "PinAuditPicturesRequired.png":
                    return Resource.Drawable.PinAuditPicturesRequired;
                case "PinAutoService.png":
                    return Resource.Drawable.PinAutoService;
                case "PinBanking.png":
                    return Resource.Drawable.PinBanking;
                case "PinBankingTelephoneShop.png":
                    return Resource.Drawable.PinBankingTelephoneShop;
                case "PinChildCare.png":
                    return Resource.Drawable.PinChildCare;
                case "PinCoffee.png":
                    return Resource.Drawable.PinCoffee;
                case "PinConvenienceStore.png":
                    return Resource.Drawable.PinConvenienceStore;
                case "PinFastCasual.png":
                    return Resource.Drawable.PinFastCasual;
                case "PinFastFood.png":
                    return Resource.Drawable.PinFastFood;
                case "PinFlorist.png":
                    return Resource.Drawable.PinFlorist;
                case "PinFrozenDessertBeverage.png":
                    return Resource.Drawable.PinFrozenDessertBeverage;
                case "PinGaming.png":
                    return Resource.Drawable.PinGaming;
                case "PinGasStation.png":
                    return Resource.Drawable.PinGasStation;
                case "PinGrocery.png":
                    return Resource.Drawable.PinGrocery;
                case "PinHealth.png":
                    return Resource.Drawable.PinHealth;
                case "PinHomeImprovement.png":
                    return Resource.Drawable.PinHomeImprovement;
                case "PinHotel.png":
                    return Resource.Drawable.PinHotel;
                case "PinIncomeTaxService.png":
                    return Resource.Drawable.PinIncomeTaxService;
                case "PinMisc.png":
                    return Resource.Drawable.PinMisc;
                case "PinNight_Club.png":
                    return Resource.Drawable.PinNight_Club;
                case "PinPharmacy.png":
                    return Resource.Drawable.PinPharmacy;
                case "PinPizza.png":
                    return Resource.Drawable.PinPizza;
                case "PinPub.png":
                    return Resource.Drawable.PinPub;
                case "PinRestaurant.png":
                    return Resource.Drawable.PinRestaurant;
                case "PinRetail.png":
                    return Resource.Drawable.PinRetail;
                case "PinSurvey.png":
                    return Resource.Drawable.PinSurvey;
                case "PinTelephoneShop.png":
                    return Resource.Drawable.PinTelephoneShop;
                case "PinTravel.png":
                    return Resource.Drawable.PinTravel;
                case "PinWirelessRetail.png":
                    return Resource.Drawable.PinWirelessRetail;
                case "PinMovieTheatre.png": 
                    return Resource.Drawable.PinMovieTheatre;
                default:
                    return Resource.Drawable.PinAirport;
            }        
        }
        /// <summary>
        /// Takes the same "Pin" prefixed names as GetPinDrawableIDByIconName and returns the green
        /// variant, so one stored icon name can select either pin colour; an unknown name gets
        /// GreenPinAirport.
        /// </summary>
        public static int GetGreenPinDrawableIDByIconName(string iconName)
        {
            switch (iconName)
            {
                case "PinAirport.png":
                    return Resource.Drawable.GreenPinAirport;
                case "PinAuditNoPicturesRequired.png":            
                    return Resource.Drawable.GreenPinAuditNoPicturesRequired;
                case "PinAuditPicturesRequired.png":
                    return Resource.Drawable.GreenPinAuditPicturesRequired;
                case "PinAutoService.png":
                    return Resource.Drawable.GreenPinAutoService;
                case "PinBanking.png":
                    return Resource.Drawable.GreenPinBanking;
                case "PinBankingTelephoneShop.png": 
                    return Resource.Drawable.GreenPinBankingTelephoneShop;
                case "PinChildCare.png": 
                    return Resource.Drawable.GreenPinChildCare;
                case "PinCoffee.png":
                    return Resource.Drawable.GreenPinCoffee;
                case "PinConvenienceStore.png":
                    return Resource.Drawable.GreenPinConvenienceStore;
                case "PinFastCasual.png":
                    return Resource.Drawable.GreenPinFastCasual;
                case "PinFastFood.png": 
                    return Resource.Drawable.GreenPinFastFood;
                case "PinFlorist.png": 
                    return Resource.Drawable.GreenPinFlorist;
                case "PinFrozenDessertBeverage.png": 
                    return Resource.Drawable.GreenPinFrozenDessertBeverage;
                case "PinGaming.png":
                    return Resource.Drawable.GreenPinGaming;
                case "PinGasStation.png":
                    return Resource.Drawable.GreenPinGasStation;
                case "PinGrocery.png":
                    return Resource.Drawable.GreenPinGrocery;
                case "PinHealth.png":
                    return Resource.Drawable.GreenPinHealth;
                case "PinHomeImprovement.png": 
                    return Resource.Drawable.GreenPinHomeImprovement;
                case "PinHotel.png": 
                    return Resource.Drawable.GreenPinHotel;
                case "PinIncomeTaxService.png":
                    return Resource.Drawable.GreenPinIncomeTaxService;
                case "PinMisc.png":
                    return Resource.Drawable.GreenPinMisc;
                case "PinNight_Club.png": 
                    return Resource.Drawable.GreenPinNight_Club;
                case "PinPharmacy.png":
                    return Resource.Drawable.GreenPinPharmacy;
                case "PinPizza.png":
                    return Resource.Drawable.GreenPinPizza;
                case "PinPub.png":
                    return Resource.Drawable.GreenPinPub;
                case "PinRestaurant.png":
                    return Resource.Drawable.GreenPinRestaurant;
                case "PinRetail.png":
                    return Resource.Drawable.GreenPinRetail;
                case "PinSurvey.png":
                    return Resource.Drawable.GreenPinSurvey;
                case "PinTelephoneShop.png":
                    return Resource.Drawable.GreenPinTelephoneShop;
                case "PinTravel.png":
                    return Resource.Drawable.GreenPinTravel;
                case "PinWirelessRetail.png": 
                    return Resource.Drawable.GreenPinWirelessRetail;
                case "PinMovieTheatre.png": 
                    return Resource.Drawable.GreenPinMovieTheatre;
                default:
                    return Resource.Drawable.GreenPinAirport;
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries a fixed message about the default locale and no inner exception.
    /// </summary>
    public class LocaleNotSetException : Exception
    {
        public LocaleNotSetException() : base("Couldn't get default Locale")
        {
            
        }
    }
}
