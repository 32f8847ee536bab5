/*
 * Displays one question and its answer components. `SetData` must be called first: it stores the
 * question, turns on single-select mode if any component is "Radio", fills the text fields, and
 * rebuilds the components. Each component view is created by type, and its selection, input and
 * comment events are forwarded to `USReportManager`, which records them. Microphone and image
 * clicks are raised again as this view's own events for the host. When more than one text input
 * exists, they are given ids and chained so focus moves down through them across components.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using System.Collections.Generic;
using System.Linq;
using Android.Text.Method;
using Android.Text;

namespace Leviathan.Droid
{
    public class USQuestionView : LinearLayout
    {
        /// <summary>
        /// Set by `SetData`; every populate step reads it.
        /// </summary>
        public USQuestion questionData;
        public USReportManager reportManager;
        /// <summary>
        /// Mirrors the children of `componentsLayout` so siblings can be deselected.
        /// </summary>
        private List<USComponentView> componentViews = new List<USComponentView>();
        /// <summary>
        /// True when at least one component is "Radio"; decided once per `SetData`.
        /// </summary>
        private bool isSingle;

        private TextView questionTextView;
        private TextView answerRequiredTextView;
        private TextView questionNumberTextView;
        private TextView questionImageTextView;
        private TextView questionAlertTextView;
        private TextView questionHintTextView;
        private LinearLayout componentsLayout;

        public event Action<USComponent> MicButtonClicked;
        public event Action<string> ReceiptImageButtonClicked;

        public USQuestionView(Context context, IAttributeSet attrs, USReportManager reportManager) : base(context, attrs)
        {
            this.reportManager = reportManager;
            Inflate(context, Resource.Layout.usquestion, this);
            // Runs after inflation so the lookups find the inflated children.
            Initialize();
        }

        public void Initialize()
        {
            answerRequiredTextView = FindViewById<TextView>(Resource.Id.answer_required_text_view);
            answerRequiredTextView.Text = StringManager.US_QUESTION_VIEW_answerRequiredText;
            questionTextView = FindViewById<TextView>(Resource.Id.question_text);
            questionImageTextView = FindViewById<TextView>(Resource.Id.image_lookup_text);
            questionAlertTextView = FindViewById<TextView>(Resource.Id.alert_text);
            questionHintTextView = FindViewById<TextView>(Resource.Id.question_hint_text);
            componentsLayout = FindViewById<LinearLayout>(Resource.Id.component_layout);
        }

        public void SetData(USQuestion questionData)
        {
            this.questionData = questionData;

            // With components [Radio A, Radio B, Text C], this is true, and selecting A deselects
            // both B and C.
            isSingle = questionData.Components.Any(x => x.ComponentType == "Radio");

            PopulateViews();
        }

        public void PopulateViews()
        {
            // 1. Answer required
            answerRequiredTextView.Visibility = questionData.IsUnanswered ? ViewStates.Visible : ViewStates.Gone;

            // 2. Question text
            questionTextView.TextFormatted = Html.FromHtml(questionData.QuestionText);
            // Lets links inside the HTML question text respond to taps.
            questionTextView.MovementMethod = LinkMovementMethod.Instance;
            // Invalid questions show their text disabled.
            questionTextView.Enabled = !questionData.IsInvalid;

            // 3. Link to Image
            if (string.IsNullOrEmpty(questionData.ImagePrompt) || string.IsNullOrEmpty(questionData.ImageUrl))
            {
                questionImageTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                questionImageTextView.Visibility = ViewStates.Visible;
                // The handler is removed before it is added, so it stays attached only once
                // however often SetData is called on the same view.
                questionImageTextView.Click -= OnQuestionImageClick;
                questionImageTextView.Click += OnQuestionImageClick;
                questionImageTextView.Text = questionData.ImagePrompt;
            }


            // 4. ShopperAlert
            if (string.IsNullOrEmpty(questionData.ShopperAlert))
            {
                questionAlertTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                questionAlertTextView.Visibility = ViewStates.Visible;
                questionAlertTextView.TextFormatted = Html.FromHtml(questionData.ShopperAlert);
                questionAlertTextView.MovementMethod = LinkMovementMethod.Instance;
            }

            // 5. Hint
            if (String.IsNullOrEmpty(questionData.ShopperInstructions))
            {
                questionHintTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                questionHintTextView.Visibility = ViewStates.Visible;
                questionHintTextView.TextFormatted = Html.FromHtml(questionData.ShopperInstructions);
                questionHintTextView.MovementMethod = LinkMovementMethod.Instance;
            }

            PopulateComponents();
        }

        /// <summary>
        /// Rebuilds all components from scratch on each call: old views are removed and forgotten,
        /// then one view per component is created in question order.
        /// </summary>
        public void PopulateComponents()
        {
            List<EditText> inputViews = new List<EditText>();

            componentsLayout.RemoveAllViews();
            componentViews.Clear();

            foreach (USComponent componentData in questionData.Components)
            {
                USComponentView componentView = null;
                // Each component gets its earlier answer from the report manager so the new view
                // can restore it.
                USAnswer previousAnswer = reportManager.GetPreviousAnswer(componentData);

                // "EmpName" and "Text" share one view type. An unlisted type gets the plain base
                // view, which adds no input controls of its own.
                switch (componentData.ComponentType)
                {
                    case "Radio":
                        componentView = new USRadioView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "CheckBox":
                        componentView = new USCheckView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Currency":
                        componentView = new USCurrencyView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Date":
                        componentView = new USDateView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Dropdown":
                        componentView = new USDropdownView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "EmpName":
                    case "Text":
                        componentView = new USTextView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Height":
                        componentView = new USHeightView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "MinSec":
                        componentView = new USMinSecView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "HourMin":
                        componentView = new USHourMinView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Number":
                        componentView = new USNumberView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "PreciseTime":
                        componentView = new USPreciseTimeView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    case "Time":
                        componentView = new USTimeView(Context, null, componentData, previousAnswer, questionData);
                        break;
                    default:
                        componentView = new USComponentView(Context, null, componentData, previousAnswer, questionData);
                        break;
                }
           
                //Events

                componentView.ComponentSelected += OnComponentSelected;
                componentView.ComponentDeSelected += OnComponentDeSelected;
                componentView.InputChanged += OnInputChanged;
                componentView.CommentChanged += OnCommentChanged;
                componentView.MicButtonClicked += OnMicButtonClicked;

                // Inputs are collected in component order, which fixes the focus chain below.
                foreach (EditText inputView in componentView.InputViews)
                {
                    inputViews.Add(inputView);
                }

                componentViews.Add(componentView);
                componentsLayout.AddView(componentView);
            }

            // Only done for two or more inputs. Three inputs get ids 150, 151 and 152; 150 points
            // down to 151 and 151 to 152, and the last points nowhere. A single input keeps its
            // original id.
            if (inputViews.Count > 1)
            {
                for (int i = 0; i < inputViews.Count; i++)
                {
                    inputViews[i].Id = 150 + i;
                }

                for (int i = 0; i < inputViews.Count - 1; i++)
                {
                    inputViews[i].NextFocusDownId = inputViews[i+1].Id;
                }
            }
        }

        /// <summary>
        /// In single mode, every other component's `DeSelect` hook runs before the selection is
        /// reported.
        /// </summary>
        public void OnComponentSelected(USComponentView componentView)
        {
            if (isSingle)
            {
                foreach (var cv in componentViews)
                {
                    if (cv != componentView)
                        cv.DeSelect();
                }
            }
            reportManager.ComponentSelected(componentView.componentData);
        }

        private void OnQuestionImageClick(object sender, EventArgs e)
        {
            // Passes the question's image URL to whoever handles image clicks.
            ReceiptImageButtonClicked?.Invoke(questionData.ImageUrl);
        }

        public void OnMicButtonClicked(USComponentView componentView)
        {
            // Passes the component's data, not its view, to the host.
            MicButtonClicked?.Invoke(componentView.componentData);
        }

        public void OnComponentDeSelected(USComponentView componentView)
        {
            // Forwards to the report manager.
            reportManager.ComponentDeSelected(componentView.componentData);
        }

        public void OnInputChanged(USComponentView componentView, string newInput)
        {
            reportManager.ComponentInputChanged(componentView.componentData, newInput);
        }

        public void OnCommentChanged(USComponentView componentView, string newComment)
        {
            reportManager.ComponentCommentChanged(componentView.componentData, newComment);
        }

    }
}
