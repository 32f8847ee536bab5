/*
 * Relays a request to the platform speech recognizer and returns the recognized text to whoever
 * started this activity. OnCreate stores the caller's extra string and int, then launches
 * recognition. OnActivityResult receives the recognizer's answer, and FinishActivityWithResult
 * sends back the first result together with the two stored extras, so a caller can match replies
 * to its own requests.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Speech;
using Android.Support.V7.App;
using Leviathan.Core.BL.Managers;
using Android.Util;
using Java.Util;

namespace Leviathan.Droid
{
    [Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SpeechToTextActivity : AppCompatActivity
    {
        public static readonly string KEY_EXTRA_STRING = "extraString";
        public static readonly string KEY_EXTRA_INT = "extraInt";
        public static readonly string KEY_SPOKEN_TEXT = "spokenText";

        /// <summary>
        /// This property is to pass data if needed to activity. 
        /// Ex. For multiple pickers passing ID to recognize the request.
        /// </summary>
        private string extraString;

        /// <summary>
        /// This property is to pass data if needed to activity. 
        /// Ex. For multiple pickers passing ID to recognize the request.
        /// </summary>
        private int extraInt;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            extraString = Intent.GetStringExtra(KEY_EXTRA_STRING);
            // A missing int extra reads as 0, so a caller that sets none cannot be told apart from
            // one that passes 0.
            extraInt = Intent.GetIntExtra(KEY_EXTRA_INT, 0);

            Intent intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            intent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            // Only a UK default locale selects UK English; every other default locale, including
            // non-English ones, asks for US English.
            if (Java.Util.Locale.Default == Java.Util.Locale.Uk)
			{
                // The recognition language is set separately from the free-form language model above.
                intent.PutExtra(RecognizerIntent.ExtraLanguage, Java.Util.Locale.Uk.ToString());
            }
			else
			{
                intent.PutExtra(RecognizerIntent.ExtraLanguage, Java.Util.Locale.Us.ToString());
            }

            try
			{
				StartActivityForResult(intent, 1);
			}
			catch(ActivityNotFoundException)
			{
                StaticHelper.ShowToast(this, StringManager.Speech_Not_Supported);
			}
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result other than Ok, such as the user dismissing the recognizer, finishes with
            // Canceled; the stored extras are still echoed and the spoken text is null.
            if (resultCode != Result.Ok)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }
			var voiceResults = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults).ToList();

            // The recognizer returns a list of candidates, and only the first one is passed back.
            FinishActivityWithResult(Result.Ok, voiceResults[0]);
        }

		private void FinishActivityWithResult(Result resultCode = Result.Ok, string text = null)
		{
			var intent = new Intent();
			intent.PutExtra(KEY_EXTRA_STRING, extraString);
			intent.PutExtra(KEY_EXTRA_INT, extraInt);
            intent.PutExtra(KEY_SPOKEN_TEXT, text);

            // When this activity is hosted inside a parent activity, the result is set on the
            // parent so it reaches the parent's caller.
            if (Parent == null)
            {
                SetResult(resultCode, intent);
            }
            else
			{
                Parent.SetResult(resultCode, intent);
			}

            this.Finish();
        }
    }
}
