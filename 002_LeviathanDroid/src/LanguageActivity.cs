/*
 * Lets the user pick one of four languages and applies the choice at once. OnCreate checks the
 * radio button matching the stored LANGUAGE_CODE preference. A change handler then maps the
 * checked button to a code and passes it to StaticHelper.SetLanguage. A handler on the static
 * StringManager.LanguageChanged event relabels the screen in the new language and is removed in
 * OnDestroy. Leaving by back or by the up arrow returns Ok to the caller.
 */
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text;
using Leviathan.Core.BL.Managers;
using Leviathan.Core;

namespace Leviathan.Droid
{
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class LanguageActivity : AppCompatActivity {
        
        Result result;
        System.Action languageChanged;
        
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_language);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            StaticHelper.SetActionBarTitle(this, StringManager.Language);
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.LanguageSelection);
            var description = FindViewById<TextView>(Resource.Id.textDescription);
            description.Text = StringManager.LanguageDescription;
            var radioGroup = FindViewById<RadioGroup>(Resource.Id.radioGroup);
            var englishRadioButton = radioGroup.FindViewById<RadioButton>(Resource.Id.englishLanguage);
            englishRadioButton.Text = StringManager.English;
            var germanRadioButton = radioGroup.FindViewById<RadioButton>(Resource.Id.germanLanguage);
            germanRadioButton.Text = StringManager.German;
            var spanishRadioButton = radioGroup.FindViewById<RadioButton>(Resource.Id.spanishLanguage);
            spanishRadioButton.Text = StringManager.Spanish;
            var italianRadioButton = radioGroup.FindViewById<RadioButton>(Resource.Id.italianLanguage);
            italianRadioButton.Text = StringManager.Italian;
            var preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // Defaults to en when nothing is stored; an unrecognised code leaves no button
            // checked.
            switch (preferences.GetString("LANGUAGE_CODE", "en")) {
            	case "en":
            		englishRadioButton.Checked = true;
            		break;
            	case "de":
            		germanRadioButton.Checked = true;
            		break;
            	case "es":
            		spanishRadioButton.Checked = true;
            		break;
	     		case "it":
            		italianRadioButton.Checked = true;
            		break;
            }
			// Attached after the initial check above, so restoring the saved choice does not call
			// SetLanguage again.
			radioGroup.CheckedChange += (sender, args) => 
			{
				// Starts as en, which also stands when none of the other three buttons is checked.
				var languageCode = "en";
				if (germanRadioButton.Checked) 
					languageCode = "de";
                else if (spanishRadioButton.Checked) 
                	languageCode = "es";
            	else if (italianRadioButton.Checked) 
                	languageCode = "it";
				StaticHelper.SetLanguage(this, languageCode);
			};
            // The handler subscribes to a static event and is removed again in OnDestroy.
            languageChanged = () =>
            {
                result = Result.Ok;
                StaticHelper.SetActionBarTitle(this, StringManager.Language);
                description.Text = StringManager.LanguageDescription;
                englishRadioButton.Text = StringManager.English;
                germanRadioButton.Text = StringManager.German;
                italianRadioButton.Text = StringManager.Italian;
                spanishRadioButton.Text = StringManager.Spanish;
            };
            StringManager.LanguageChanged += languageChanged;
        }

        protected override void OnDestroy()
        {
            // Without this removal, the static event would keep the destroyed activity and its
            // views reachable and would go on updating them.
            StringManager.LanguageChanged -= languageChanged;
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            // Parent is non-null only when this activity is embedded in another, and the result
            // then goes to that parent. Ok is sent whether or not the language changed.
            if (Parent == null)
                SetResult(Result.Ok);
            else
                Parent.SetResult(Result.Ok);
            Finish();
            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow is routed through OnBackPressed so that it returns the same result as
            // back.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
