/*
 * Registration page that loads one assessment, chosen by casting PageNumber to EAssesmentType,
 * into a list with a page-specific header and a Next button footer. GetAssesmentQuestions fetches
 * the questions and passes them to one AssesmentAdapter, creating it on the first load and
 * swapping its data later. Next posts the adapter's collected answers: Success advances
 * RegisterActivity, TryAgain shows a popup that reloads the questions, and Banned closes the
 * activity. Any server failure shows a toast and finishes the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Support.V4.App;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

using Leviathan.Core.BL.Models.Requests;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;

namespace Leviathan.Droid
{
    public class RegisterFragmentQuestionBase : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Also selects the assessment type and header: 0 makes OnCreateView return no view, and
        /// pages 2 to 4 get special headers.
        /// </summary>
        public int PageNumber;

        ListView listView;
        ProgressBar loadingSpinner;

        Button submitButton;

        AssessmentQuestions data;
        AssesmentAdapter adapter;

        View warningView;
        TextView warningViewText;

        /// <summary>
        /// True until the first answer post returns; sent to the server with both the question
        /// fetch and the answer post.
        /// </summary>
        bool FirstAttempt = true;

        /// <summary>
        /// Used when the system recreates the fragment; PageNumber then stays 0, OnCreateView
        /// returns null and OnResume closes the register activity.
        /// </summary>
        public RegisterFragmentQuestionBase()
        {
            
        }

        public RegisterFragmentQuestionBase(int PageNumber)
        {
            this.PageNumber = PageNumber;
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Returns the story only on page 4, after the questions have loaded and when the text is
        /// non-empty; otherwise it returns null and the link click shows nothing.
        /// </summary>
        public string TryGetComprehansionText()
        {
            if (PageNumber != 4)
                return null;

            if(data == null)
                return null;

            if (string.IsNullOrEmpty(data.ComprehensionStoryText))
                return null;
            else
                return data.ComprehensionStoryText;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (PageNumber == 0)
                return null;

            View view = inflater.Inflate(Resource.Layout.RegisterListView, container, false);
            listView = view.FindViewById<ListView>(Resource.Id.ListViewGeneric);
            loadingSpinner = view.FindViewById<ProgressBar>(Resource.Id.loadingspinner);

            listView.Visibility = ViewStates.Visible;
            loadingSpinner.Visibility = ViewStates.Gone;

            var registerActivity = Activity as RegisterActivity;

            warningView = inflater.Inflate(Resource.Layout.RegisterQuestionHeaderWarningText, null);
            warningViewText = warningView.FindViewById<TextView>(Resource.Id.textview);

            switch (PageNumber)
            {
                case 2:
                    warningViewText.Text = StringManager.RegisterSpellingDescriptionText;
                    break;
                case 3:
                    // The grammar header is filled from the loaded data in GetAssesmentQuestions.
                    warningViewText.Text = "";
                    break;
                case 4:
                    int spanStart, spanLength;
                    // StringManager returns the start and length of the part of the text that
                    // should be clickable.
                    var newString = new SpannableString(StringManager.GetRegisterComprehensionDescriptionText(out spanStart, out spanLength));

                    MyClickableSpan span = new MyClickableSpan();
                    span.Click += (v) =>
                    {
                        var storyText = TryGetComprehansionText();
                        var html = storyText != null ? Html.FromHtml(storyText) : null;

                        if (html != null)
                            FeedbackHandler.ShowPopup(Activity, null, html, null, "OK");
                    };
                    // With spanStart 10 and spanLength 5 the end index is 14, and since the end is
                    // exclusive the span covers characters 10 to 13.
                    newString.SetSpan(span, spanStart, spanLength + spanStart - 1, SpanTypes.ExclusiveExclusive);
                    warningViewText.TextFormatted = newString;
                    warningViewText.SetLinkTextColor(Resources.GetColor(Resource.Color.secondary_text));

                    // LinkMovementMethod is what lets the clickable span receive taps.
                    warningViewText.MovementMethod = new LinkMovementMethod();
                    break;

                default:
                    // Other pages hide the header, but it is still added to the list.
                    warningView.Visibility = ViewStates.Gone;
                    break;
            }
            listView.AddHeaderView(warningView);

            View footer = inflater.Inflate(Resource.Layout.SubmitButton, null);
            submitButton = footer.FindViewById<Button>(Resource.Id.generic_button);
            submitButton.Text = StringManager.Next;



            submitButton.Click += async (sender, e) =>
            {
                var progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false, null);
                EAssesmentAnswer validateResult = EAssesmentAnswer.Success;


                // The adapter's own request is posted after PopulateAnswersWithIDs adds the user
                // id from the activity and the profile id from the loaded questions.
                var postData = adapter.request;
                postData.PopulateAnswersWithIDs(registerActivity.userID, data.ProfileHisID.ToString());

                try
                {
                    validateResult = await LeviathanManager.PostAssesmentAnswers(FirstAttempt, StaticHelper.Locale, postData);
                }
                catch (Exception)
                {
                    StaticHelper.ShowToast(Activity, StringManager.CouldNotContactServerToast);
                    Activity.Finish();
                    return;
                }

                progressDialog.Hide();
                // Cleared only once a post returns, so the retry fetch and later posts are sent as
                // later attempts.
                FirstAttempt = false;
                switch (validateResult)
                {
                    case EAssesmentAnswer.Success:
                        registerActivity?.FinishPage(PageNumber);
                        break;
                    case EAssesmentAnswer.TryAgain:
                        FeedbackHandler.ShowPopup(Activity,
                            StringManager.Register_TryAgain_Title,
                            StringManager.GetRegisterTryAgainMessage((EAssesmentType)PageNumber),
                            () =>
                            {
                                // Reloading resets the adapter's answers, and the list scrolls
                                // back to the top.
                                GetAssesmentQuestions();
                                listView.ScrollTo(0, 0);
                            },
                            StringManager.Next
                            );
                        break;
                    case EAssesmentAnswer.Banned:

                        FeedbackHandler.ShowPopup(Activity,
                            StringManager.Register_Banned_Title,
                            StringManager.GetRegisterBannedMessage((EAssesmentType)PageNumber),
                            () => { Activity.Finish(); },
                            StringManager.Done);

                        break;
                }
            };

            listView.AddFooterView(footer);

            GetAssesmentQuestions();

            return view;
        }

        /// <summary>
        /// async void, so callers cannot await it; the list stays hidden and the spinner stays
        /// visible until the fetch finishes.
        /// </summary>
        public async void GetAssesmentQuestions()
        {
            listView.Visibility = ViewStates.Invisible;
            loadingSpinner.Visibility = ViewStates.Visible;
            try
            {
                data = await LeviathanManager.GetAssesmentQuestions((EAssesmentType)PageNumber, FirstAttempt, StaticHelper.Locale);
            }
            catch (Exception)
            {
                StaticHelper.ShowToast(Activity, StringManager.CouldNotContactServerToast);
                Activity.Finish();
                return; //endpoint only needed for register fragment, if it failed abort
            }

            //start special case for grammar
            if (PageNumber == 3)
            {
                // A missing grammar text becomes an empty string so the HTML conversion always
                // gets a value.
                if (data.GrammarText == null)
                    data.GrammarText = "";

                warningViewText.TextFormatted = Html.FromHtml(data.GrammarText, null, new HtmlTagHandler());
            }
            //end special case for grammar

            if (adapter == null)
            {
                // The first load creates the adapter, which also sets the submit button's enabled
                // state; later loads keep the adapter and swap in the new data.
                adapter = new AssesmentAdapter(Activity, data, submitButton);
                listView.Adapter = adapter;
            }
            else
            {
                adapter.request.Answers.Clear();
                adapter.ChangeData(data);
            }

            listView.Visibility = ViewStates.Visible;
            loadingSpinner.Visibility = ViewStates.Gone;
        }

        public override void OnResume()
        {
            // A null View means OnCreateView returned nothing (page 0), so the register activity
            // is closed.
            if (View == null)
            {
                (Activity as RegisterActivity).ForceFinishActivity();
            }

            base.OnResume();
        }
    }
}
