/*
 * Shows the questions of the first category of an assessment question set as list rows. Each row
 * holds one radio group of that question's answers, and the chosen answers are collected into a
 * request object that the hosting page later posts. GetView reuses a cached holder but rebuilds
 * the radio group on every call. CreateRadioGroup restores each button's checked state from the
 * request and, when the selection changes, records the choice through RegisterManager. After
 * construction and after every answer change, the submit button is enabled only when
 * RegisterManager reports that all questions are answered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Droid
{
    public class AssesmentAdapter : BaseAdapter<AssessmentQuestions>
    {
        public AssessmentQuestions data;
        /// <summary>
        /// Cached first category of data, set in ChangeData; GetView and CreateRadioGroup read
        /// their questions from it, while Count reads data directly.
        /// </summary>
        public AssessmentCategory categoryData;

        Button submitButton;
        LayoutInflater inflater;
        Context context;

        /// <summary>
        /// Answers picked by the user accumulate here and outlive row recycling; the hosting
        /// fragment stamps and posts this same object.
        /// </summary>
        public AssessmentValidateRequest request = new AssessmentValidateRequest();

        public AssesmentAdapter(Context context, AssessmentQuestions questions, Button submitButton)
        {
            ChangeData(questions);
            inflater = LayoutInflater.FromContext(context);
            this.context = context;
            this.submitButton = submitButton;
            // Needs submitButton to be assigned first, so this call must stay after that
            // assignment.
            HandleSubmitButtonEnabled();
        }

        /// <summary>
        /// Recomputed from the whole question set and the current answers each time, not tracked
        /// incrementally.
        /// </summary>
        public void HandleSubmitButtonEnabled() => submitButton.Enabled = RegisterManager.CheckIfAllQuestionsAreAnswered(data, request);

        public void ChangeData(AssessmentQuestions items)
        {
            // A fresh list drops every answer from the previous question set, so the rebuilt rows
            // start unchecked.
            request.Answers = new List<AssessmentUserAnswer>();
            data = items;
            // First() throws if Categories is empty; only this first category's questions are
            // listed.
            categoryData = data.Categories.First().Value;

            NotifyDataSetChanged();
        }
        public AssessmentQuestions GetData()
        {
            return data;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override AssessmentQuestions this[int index]
        {
            get { return null; }
        }
        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            AssesmentHolder holder = null;
            View view = convertView;

            // A recycled row carries its holder in Tag; a missing or foreign tag falls through to
            // inflating a new row.
            if (view != null)
            {
                holder = view.Tag as AssesmentHolder;
            }

            if (holder == null)
            {
                holder = new AssesmentHolder();
                view = inflater.Inflate(Resource.Layout.RegisterAssessmentQuestions, null);
                holder.questionNumber = view.FindViewById<TextView>(Resource.Id.textview_question_number);
                holder.questionText = view.FindViewById<TextView>(Resource.Id.textview_question);
                holder.questionHint = view.FindViewById<TextView>(Resource.Id.textview_question_hint);
                holder.answerLayout = view.FindViewById<LinearLayout>(Resource.Id.linearlayout_answer);
                view.Tag = holder;
            }

            // Positions follow the key order of the questions dictionary, so position 0 is the
            // first key.
            var questionKeys = categoryData.Questions.Keys.ToList()[position];
            var questionData = categoryData.Questions[questionKeys];

            holder.questionNumber.Visibility = ViewStates.Gone;
            holder.questionText.Text = questionData.Question;
            holder.questionHint.Visibility = ViewStates.Gone;

            // A recycled row still holds the previous question's radio group; clearing it first
            // keeps groups from stacking up.
            holder.answerLayout.RemoveAllViews();

            CreateRadioGroup(questionData, holder.answerLayout);

            return view;
        }

        public void CreateRadioGroup(AssessmentQuestion questionData, LinearLayout answerLayout)
        {
            var radioGroup = (RadioGroup)inflater.Inflate(Resource.Layout.RegisterActivityAssessmentQuestionRadioButtonGroup, null);

            // Ids are indexes local to this group: three answers get ids 0, 1 and 2, which also
            // feed the accessibility description.
            int id = 0;

            foreach (var Answer in questionData.Answers)
            {
                var radioButton = (RadioButton)inflater.Inflate(Resource.Layout.RegisterActivityAssessmentQuestionRadioButton, null);
                radioButton.Text = Answer.Value.Answer;
                // The answer key rides in Tag so the change handler can report it.
                radioButton.Tag = Answer.Key;
                radioButton.Id = id;
                radioButton.ContentDescription = StringManager.Question_Answer_Counter(questionData.QuestionNumber, id);

                radioGroup.AddView(radioButton);

                // margins
                var layout = (LinearLayout.LayoutParams) radioButton.LayoutParameters;
                // The button was inflated without a parent, so its LinearLayout parameters are
                // supplied by the group during AddView and are read only after that.
                layout.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context, StaticHelper.INPUT_MARGIN_BOTTOM));
                radioButton.LayoutParameters = layout;

                // Restores an earlier choice for a rebuilt row; the change handler is attached
                // only after this loop, so restoring does not record the answer again.
                radioButton.Checked = RegisterManager.GetIfAnswerSelected(request, Answer.Key);

                id++;
            }

            radioGroup.CheckedChange += (sender, e) =>
            {
                // CheckedId is the local index assigned above, so the lookup finds the button
                // within this group, and its Tag gives the answer key.
                var test = radioGroup.FindViewById<RadioButton>(e.CheckedId);
                var stringId = test.Tag.ToString();


                //Select Answer
                RegisterManager.OnRadioButtonChanged(request, questionData.QuestionID.ToString(), stringId);

                HandleSubmitButtonEnabled();
            };
            answerLayout.AddView(radioGroup);
        }

        public override int Count
        {
            get { return data.Categories.First().Value.Questions.Count; }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag stores only Java objects.
    /// </summary>
    class AssesmentHolder : Java.Lang.Object
    {
        public TextView questionNumber;
        public TextView questionText;
        public TextView questionHint;
        public LinearLayout answerLayout;
    }
}
