/*
 * Shows certification test questions in a list and collects the chosen answer ids into one shared
 * `CertificationTestRequest`. Questions with TypeId 1 are drawn as a radio group and questions
 * with TypeId 2 as checkboxes. The constructor first loads answers already flagged `Selected` into
 * `request.AnswerIds`, then sets the submit button's state. Each time a row is bound, its controls
 * are rebuilt from `AnswerIds`, and the control handlers write back to it. Only radio changes
 * re-check the submit button, because only TypeId 1 questions count toward "all answered".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Droid
{
    // Just going to reuse from US for now.
    public class CertificationQuestionAdapter : BaseAdapter<CertificationTestQuestion>
    {
        /// <summary>
        /// Replaced wholesale by `ChangeData`; the indexer and `Count` read it directly.
        /// </summary>
        public List<CertificationTestQuestion> items;
        private Button submitButton;
        private LayoutInflater inflater;
        private Android.Content.Context context;
        /// <summary>
        /// One flat list of answer ids for all questions, with no grouping per question; every
        /// control in every row reads and writes it.
        /// </summary>
        public CertificationTestRequest request = new CertificationTestRequest();

        public CertificationQuestionAdapter(Android.Content.Context context, List<CertificationTestQuestion> questions, Button submitButton)
        {
            // Must exist before `GetSavedData` runs, since that method adds to it.
            request.AnswerIds = new List<int>();
            items = questions;
            inflater = LayoutInflater.FromContext(context);
            this.context = context;
            this.submitButton = submitButton;

            // Saved answers are loaded before the button check, so the initial enabled state
            // reflects them.
            GetSavedData();

            HandleSubmitButtonEnabled();
        }

        /// <summary>
        /// Walks every answer of every question in order and adds the id of each one marked
        /// `Selected`. There is no duplicate check, so calling it again appends the same ids a
        /// second time.
        /// </summary>
        public void GetSavedData()
        {
            foreach (var question in items)
            {
                foreach (var answer in question.Answers)
                {
                    if (answer.Selected)
                    {
                        request.AnswerIds.Add(answer.Id);
                    }
                }
            }
        }

        public void HandleSubmitButtonEnabled()
        {
            if (CheckIfAllQuestionsAreAnswered())
                submitButton.Enabled = true;
            else
                submitButton.Enabled = false;
        }

        /// <summary>
        /// Only TypeId 1 questions are tested; each needs at least one of its answer ids in
        /// `AnswerIds`, and other types always pass. For example, with two radio questions and only
        /// an answer of the first recorded, it returns false. An empty list returns true.
        /// </summary>
        public bool CheckIfAllQuestionsAreAnswered()
        {
            foreach (var question in items)
            {
                // Radio group
                if (question.TypeId == 1)
                {
                    bool found = false;

                    foreach (var answer in question.Answers)
                    {
                        if(request.AnswerIds.Contains(answer.Id))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Swaps the question list and redraws, but leaves the collected answer ids untouched.
        /// </summary>
        public void ChangeData(List<CertificationTestQuestion> items)
        {
            this.items = items;
            NotifyDataSetChanged();
        }

        public List<CertificationTestQuestion> GetData()
        {
            return items;
        }

        /// <summary>
        /// The row position doubles as the id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override CertificationTestQuestion this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Reuses a recycled row only if its `Tag` holds an `AssesmentHolder`; otherwise it
        /// inflates a new row. The answer area is cleared on every bind so a recycled row never
        /// keeps the previous question's controls.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            AssesmentHolder holder = null;
            View view = convertView;
            if (view != null)
            {
                holder = view.Tag as AssesmentHolder;
            }

            if (holder == null)
            {
                holder = new AssesmentHolder();
                // Inflated without a parent; the holder is stored in `Tag` below for later reuse.
                view = inflater.Inflate(Resource.Layout.us_question, null);

                // We don't need the 'VALIDATION messages' for CertificationTests.
                view.FindViewById<TextView>(Resource.Id.answer_required_text).Visibility = ViewStates.Gone;

                holder.questionNumber = view.FindViewById<TextView>(Resource.Id.question_number_text);
                holder.questionText = view.FindViewById<TextView>(Resource.Id.question_text);
                holder.questionHint = view.FindViewById<TextView>(Resource.Id.question_hint_text);
                holder.answerLayout = view.FindViewById<LinearLayout>(Resource.Id.component_layout);

                view.Tag = holder;
            }

            CertificationTestQuestion questionData = items[position];

            // 1. Populate Question Text Views
            holder.questionNumber.Text = questionData.Number + ".";
            holder.questionText.Text = questionData.Text;

            // Tests don't have hints, make sure it's set to hidden.
            holder.questionHint.Visibility = ViewStates.Gone;


            // 2. Populate Components
            holder.answerLayout.RemoveAllViews();

            // Any TypeId other than 1 or 2 leaves the answer area empty.
            switch (questionData.TypeId)
            {
                //Radio 
                case 1:
                    CreateRadioGroup(questionData, holder.answerLayout);
                    break;
                //Multiple
                case 2:
                    CreateCheckBox(questionData, holder.answerLayout);
                    break;
            }
            return view;
        }

        /// <summary>
        /// Each radio button's `Tag` carries its answer id. `currentlySelectedID` is captured by
        /// the handler, so every group built here tracks its own current choice.
        /// </summary>
        public void CreateRadioGroup(CertificationTestQuestion questionData, LinearLayout answerLayout)
        {
            var radioGroup = (RadioGroup)inflater.Inflate(Resource.Layout.us_radio_group, null);

            // -1 means no saved answer for this question.
            int currentlySelectedID = -1;

            int index = 1; // Used for testing (Content Description for each answer in the question)

            foreach (CertificationTestAnswer answer in questionData.Answers)
            {
                var radioButton = (RadioButton)inflater.Inflate(Resource.Layout.us_radio_button, null);
                radioButton.Text = answer.AnswerText;
                radioButton.Tag = answer.Id;
                // Question Number 3, second answer gives "q3a2".
                radioButton.ContentDescription = $"q{questionData.Number}a{index}";
                index++;
                radioGroup.AddView(radioButton);

                // Set margin params
                var radioButtonParams = (LinearLayout.LayoutParams)radioButton.LayoutParameters;
                // Margins are set after `AddView` because a button inflated with a null parent
                // gets its `LayoutParameters` from the group when added.
                radioButtonParams.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context, StaticHelper.INPUT_MARGIN_BOTTOM));
                radioButton.LayoutParameters = radioButtonParams;


                // If we have a previous answer, select that.
                if (request.AnswerIds.Contains(answer.Id))
                {
                    // Restored before the `CheckedChange` handler is attached, so restoring does
                    // not fire it and add the id again.
                    radioButton.Checked = true;
                    currentlySelectedID = answer.Id;
                }
            }

            radioGroup.CheckedChange += (sender, e) =>
            {
                // `e.CheckedId` is the view id of the checked button; the answer id is read back
                // from that button's `Tag`.
                var selectedID = int.Parse(radioGroup.FindViewById<RadioButton>(e.CheckedId).Tag.ToString());

                // Drops the earlier choice so the group holds at most one id. If 12 was chosen and
                // 15 is picked, 12 is removed and 15 is added.
                if (currentlySelectedID >= 0 && request.AnswerIds.Contains(currentlySelectedID))
                {
                    request.AnswerIds.Remove(currentlySelectedID);
                }

                currentlySelectedID = selectedID;
                request.AnswerIds.Add(selectedID);
                HandleSubmitButtonEnabled();
            };

            answerLayout.AddView(radioGroup);

        }

        /// <summary>
        /// Checkboxes go straight into the answer area without a group. Each handler captures its
        /// own loop `answer`.
        /// </summary>
        public void CreateCheckBox(CertificationTestQuestion questionData, LinearLayout answerLayout)
        {
            int index = 1; // Used for testing (Content Description for each answer in the question)

            foreach (CertificationTestAnswer answer in questionData.Answers)
            {
                var checkbox = (CheckBox)inflater.Inflate(Resource.Layout.us_checkbox, null);
                checkbox.Text = answer.AnswerText;
                checkbox.ContentDescription = $"q{questionData.Number}a{index}";
                index++;
                answerLayout.AddView(checkbox);

                // Set margin params
                var checkboxParams = (LinearLayout.LayoutParams)checkbox.LayoutParameters;
                checkboxParams.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context, StaticHelper.INPUT_MARGIN_BOTTOM));
                checkbox.LayoutParameters = checkboxParams;


                // If we have a previous answer, select that.
                if (request.AnswerIds.Contains(answer.Id))
                {
                    checkbox.Checked = true;
                }

                // Attached after the saved state is restored, so restoring does not add ids. The
                // `Contains` checks keep each id in the list at most once.
                checkbox.CheckedChange += (sender, e) =>
                {
                    var answerId = answer.Id;

                    if (e.IsChecked)
                    {
                        if (!request.AnswerIds.Contains(answerId))
                            request.AnswerIds.Add(answerId);
                    }
                    else
                    {
                        if (request.AnswerIds.Contains(answerId))
                            request.AnswerIds.Remove(answerId);
                    }
                };
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }
    }
}
