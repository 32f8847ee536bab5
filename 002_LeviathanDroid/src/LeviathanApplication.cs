/*
 * Sets up the Facebook SDK with the configured app id and logs app activation when the process
 * starts. It then fills a shared static list of picker options from manifest metadata, before
 * setting the default language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Leviathan.Core.BL.Managers;
using Xamarin.Facebook;
using Xamarin.Facebook.AppEvents;

namespace Leviathan.Droid
{
    [Application]
    public class LeviathanApplication : Application
    {
        /// <summary>
        /// Filled once from OnCreate and stays empty when the metadata is missing or unreadable.
        /// </summary>
        public static List<EPickerOption> EnabledPickerOptions = new List<EPickerOption>();

        public LeviathanApplication(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            FacebookSdk.ApplicationId = Core.AppConfiguration.Get.FacebookAppId;
            FacebookSdk.SdkInitialize(this.ApplicationContext);
            AppEventsLogger.ActivateApp(this);
            ExtractEnabledPickerOptions();
            StaticHelper.SetDefaultLanguage(this);
        }

        private void ExtractEnabledPickerOptions()
        {
            try
            {
                // The metadata key is the package name plus ".ENABLED_PICKER_OPTIONS", so
                // "Camera;gallery" yields two candidate names.
                var keys = this.PackageManager.GetApplicationInfo(this.PackageName, PackageInfoFlags.MetaData).MetaData.GetString($"{this.PackageName}.ENABLED_PICKER_OPTIONS").Split(';').ToList();
                if (keys.Any())
                {
                    foreach (var key in keys)
                    {
                        // Matching ignores case, and unknown names are skipped silently.
                        if (Enum.TryParse(key, true, out EPickerOption pickerOption))
                        {
                            EnabledPickerOptions.Add(pickerOption);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, and options added before the failure remain.
                Console.WriteLine(e.Message);
            }
        }
    }
}
