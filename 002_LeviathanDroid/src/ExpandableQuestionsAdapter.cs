/*
 * Drives an expandable questionnaire list on Android: each group is a question category, and each
 * child is one question whose answer controls are rebuilt from its Type every time the row is
 * bound. The constructor seeds empty answers, fills dataIDs with the question keys that showQues
 * allows, and passes dataIDs to ReportManager before the first draw. Group and child positions
 * then index into dataIDs. Every control handler writes into the shared Answers list, runs
 * ReportManager's show/hide query on the chosen option, and calls NotifyDataSetChanged when that
 * query reports a change, so rows are rebuilt from Answers. Validity changes go out through
 * UnvalidatedQuestionNumberChanged, collapsing a group saves Answers in the background, and
 * OnCommentResult takes speech and media results for a question.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Util;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Droid.Fragments;
using Newtonsoft.Json;
using SignaturePad;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Text;
using Android.Text.Method;
using Android.Views.Animations;
using Android.Support.V4.App;
using Activity = Android.App.Activity;

namespace Leviathan.Droid
{
    /// <summary>
    /// Serves as its own date dialog listener: CreateDatePicker passes this adapter to each
    /// DatePickerDialog, and OnDateSet turns the picked date into a DateSelected event.
    /// </summary>
    public class ExpandableQuestionsAdapter : BaseExpandableListAdapter, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// View holder for a category row, stored in the row's Tag. It derives from
        /// Java.Lang.Object because a View's Tag holds Java objects, which lets GetGroupView find
        /// the child views again on a recycled row without calling FindViewById.
        /// </summary>
        public class ParentHolder : Java.Lang.Object
        {
            public RelativeLayout background;
            public TextView categoryText;
            public ImageView groupIndicator;
        }
        /// <summary>
        /// View holder for a question row. The four text views are updated in place on each bind,
        /// while answerLayout is emptied and refilled with new controls every time.
        /// </summary>
        public class ChildHolder : Java.Lang.Object
        {
            public TextView errorMessage;
            public TextView questionNumber;
            public TextView questionText;
            public TextView questionHint;
            public LinearLayout answerLayout;
        }
        /// <summary>
        /// Used as the inflation context, as the owner of dialogs and comment groups, and as the
        /// Activity whose focus and window OnGroupCollapsed works with.
        /// </summary>
        Activity context;
        LayoutInflater inflater;

        /// <summary>
        /// Categories keyed by id text. Handlers look answers up through chains such as
        /// mainData[QcatHisId].Questions[ProfileDetailHistoryId].Answers[AnswerBankHisId], so each
        /// category's key must be its QcatHisId as a string and each question's key its
        /// ProfileDetailHistoryId as a string.
        /// </summary>
        public Dictionary<string, CategoryObject> mainData;

        /// <summary>
        /// For each category key, the keys of the questions currently shown, in display order.
        /// Group position p maps to the p-th key of this dictionary and child position c to the
        /// c-th entry of that key's list, so anything that edits it, including ReportManager's
        /// show/hide query, changes which question a position means.
        /// </summary>
        public Dictionary<string, List<string>> dataIDs;

        /// <summary>
        /// The one answer list that every control handler writes into. A question normally has one
        /// AnswerRequest, found by ProfileDetailHistoryId, while a grid question has one per row,
        /// told apart by RadioGridHisId.
        /// </summary>
        public AnswersRequest Answers;

        /// <summary>
        /// Raised with the count from ReportManager.GetUnansweredQuestionAmount after an answer has
        /// been added or its validity may have changed.
        /// </summary>
        public event Action<int> UnvalidatedQuestionNumberChanged;

        /// <summary>
        /// The list this adapter feeds. NotifyDataSetChanged invalidates its views and
        /// OnGroupExpanded collapses its groups, so it must be set before either of these runs.
        /// </summary>
        private ExpandableListView expandableListView;


        /// <summary>
        /// Replace with this pattern is applied to stored comments in the minutes:seconds,
        /// currency, temperature and ranged number builders before the text is shown.
        /// </summary>
        private Regex digitsOnly = new Regex(@"/[^\d.-]/g");

        private string securityKey;
        private string jobID;
        private string userID;
        private bool isAudit;

        /// <summary>
        /// Read only by SaveChanges in audit mode, where the answers file is written only while
        /// this is true. A shopper's report is submitted regardless of it.
        /// </summary>
        public bool saveChanges;

        /// <summary>
        /// Reset to 0 each time GetChildView binds a row and counted up by every handled spinner
        /// selection. While it is 0, a selection does not clear the question's error.
        /// </summary>
        private int spinnerCheck;

        private Android.Support.V4.App.FragmentManager supportFragmentManager;

        /// <summary>
        /// The date question whose dialog was opened last. Every date row subscribes to
        /// DateSelected, and each handler ignores the event unless this field matches its own
        /// question.
        /// </summary>
        private QuestionObject dateDialogQuestion;

        /// <summary>
        /// Answers must be non-null with a non-null Answers list, since the seeding loop searches
        /// it first. The steps run in a fixed order: seed empty answers, store the list view, build
        /// dataIDs, let ReportManager work on it, and only then redraw.
        /// </summary>
        public ExpandableQuestionsAdapter(Activity context, Dictionary<string, CategoryObject> data, ExpandableListView expListView, AnswersRequest previousAnswers, Dictionary<string, int> showQues, string securityKey, string jobID, bool isAudit, string userID, Android.Support.V4.App.FragmentManager supportFragmentManager)
        {
            this.context = context;
            inflater = LayoutInflater.FromContext(context);
            mainData = data;
            Answers = previousAnswers;

            //Create answerObject if there is no comments or answers filled in for (multi-line) textbox, nps, date, number, currency and temperature
            foreach (KeyValuePair<string, CategoryObject> itm in mainData)
            {
                foreach (KeyValuePair<string, QuestionObject> itm1 in itm.Value.Questions)
                {
                    QuestionObject questionData = itm1.Value;
                    // Grid questions are skipped here, because their answers belong to rows and
                    // are created only when a row option is picked in CreateGridQuestion.
                    if (questionData.Type != "Grid")
                    {
                        // A question that already has a loaded answer keeps its comment and
                        // choice; only questions with none get a blank one.
                        if (Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId) == null)
                        {
                            CreateEmptyAnswers(questionData);
                        }
                    }
                }
            }
            expandableListView = expListView;
            // Created empty, with capacity for one list per category. UpdateDataWithHiddenFlags
            // fills it, and it must be filled before any group or child is asked for.
            dataIDs = new Dictionary<string, List<string>>(data.Keys.Count);

            // Sorts the dictionary to remove questions already in answers

            UpdateDataWithHiddenFlags(showQues);

            ReportManager.HideAlreadyAnsweredQuestions(dataIDs, previousAnswers, mainData);

            // This override also invalidates expandableListView, so the list view must already be
            // set, as it is above.
            NotifyDataSetChanged();
            this.securityKey = securityKey;
            this.jobID = jobID;
            this.isAudit = isAudit;
            this.userID = userID;

            this.supportFragmentManager = supportFragmentManager;
        }

        /// <summary>
        /// For each category, keeps the question keys that equal the text of one of showQues's
        /// values, in the category's own question order; the keys of showQues are not looked at.
        /// For example, with values 12 and 15 and question keys 12, 13 and 15, the list becomes 12
        /// and 15. Because dataIDs.Add throws on a repeated category key, this can run only while
        /// dataIDs has no entry for these categories.
        /// </summary>
        public void UpdateDataWithHiddenFlags(Dictionary<string, int> showQues)
        {
            foreach (KeyValuePair<string, CategoryObject> itmc in mainData)
            {
                List<string> temp = new List<string>();
                foreach (string itmq in itmc.Value.Questions.Keys)
                { 
                    foreach (KeyValuePair<string, int> itms in showQues)
                    {
                        if (itms.Value.ToString() == itmq)
                        {
                            temp.Add(itmq);
                            break;
                        }
                    }
                }
                dataIDs.Add(itmc.Key, temp);
                
            }
        }

        /// <summary>
        /// Adds a blank answer for a question that has none, using its first answer option as the
        /// default; a question with no options gets nothing. Checkbox answers start with no
        /// selected id, and the free text types start with the default option's id. Radio, select,
        /// image, NPS and unknown types get no answer here.
        /// </summary>
        private void CreateEmptyAnswers(QuestionObject questionData)
        {
            AnswerRequest answer = null;
            AnswerObject defaultAnswer = questionData.Answers.FirstOrDefault().Value;
            if (defaultAnswer == null)
            {
                return;
            }

            switch (questionData.Type)
            {
                case "Checkbox":
                    answer = CreateEmptyAnswer(questionData, defaultAnswer);
                    break;

                case "Text box (multi line)":
                case "Text box (single line)":
                case "Time (mins:secs)":
                case "Currency":
                case "Temperature":
                case "Date":
                case "Ranged Number":
                case "Time (HH:mm)":
                case "Auto Fill":
                    answer = CreateEmptyAnswer(questionData, defaultAnswer);
                    answer.AnswerBankHisId.Add(defaultAnswer.AnswerBankHisId);
                    break;
                case "NPS":
                default:
                    break;
            }

            if (answer != null)
            {
                // A blank answer counts as valid only when the default option allows an empty
                // comment (MinValidation 0) and the question is not a checkbox, which needs a
                // ticked option. For example, a single-line text box with MinValidation 0 starts
                // valid, and one with MinValidation 5 starts invalid.
                answer.Validated = defaultAnswer.MinValidation == 0 && questionData.Type != "Checkbox";
                // Any earlier entry for the same question, or for the same grid row when a row id
                // is set, is removed first, so the list holds one entry per question or row.
                if (answer.RadioGridHisId == null)
                {
                    Answers.Answers.RemoveAll(x => x.ProfileDetailHistoryId == answer.ProfileDetailHistoryId);
                }
                else
                {
                    Answers.Answers.RemoveAll(x => x.RadioGridHisId == answer.RadioGridHisId);
                }
                Answers.Answers.Add(answer);
            }
        }

        /// <summary>
        /// Builds an answer for questionData with an empty comment and an empty id list; callers
        /// add option ids themselves. QcatHisId is taken from the option, not from the question.
        /// </summary>
        private AnswerRequest CreateEmptyAnswer(QuestionObject questionData, AnswerObject defaultAnswer)
        {
            return new AnswerRequest
            {
                AnswerBankHisId = new List<int>(),
                Comments = "",
                ProfileDetailHistoryId = questionData.ProfileDetailHistoryId,
                QcatHisId = defaultAnswer.QcathisId,
            };
        }

        /// <summary>
        /// Children are not served as objects; GetChildView reads its question directly from
        /// dataIDs and mainData.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        /// <summary>
        /// Ids are positions, so an id names a slot in the current dataIDs order rather than a
        /// fixed question.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// The group's category key is found by position in the key order of dataIDs, the same
        /// lookup that GetGroupView and GetChildView use.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            return dataIDs[dataIDs.Keys.ToList()[groupPosition]].Count;
        }

        /// <summary>
        /// The count is computed only when a subscriber exists, so ReportManager is not called if
        /// nobody listens.
        /// </summary>
        public void InvokeValidationChangedEvent()
        {
            if (UnvalidatedQuestionNumberChanged != null)
            {
                int questionNumber = (ReportManager.GetUnansweredQuestionAmount(dataIDs, Answers, mainData));
                UnvalidatedQuestionNumberChanged(questionNumber);
            }
        }
        /// <summary>
        /// Binds one question row. It reuses the row's holder when the recycled view has one,
        /// resets the header texts and error, then empties answerLayout and builds fresh controls
        /// for the question's Type. Each builder restores its state from Answers before attaching
        /// its handlers, so restoring a value does not count as an edit.
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {

            string headerID = dataIDs.Keys.ToList()[groupPosition];
            CategoryObject categoryData = mainData[headerID];
            QuestionObject childData = categoryData.Questions[dataIDs[headerID][childPosition]];

            ChildHolder holder = null;
            // A view is reused only when it carries a ChildHolder tag; a null view, or one tagged
            // with something else, is inflated anew.
            if (convertView != null)
            {
                holder = convertView.Tag as ChildHolder;
            }
            if (holder == null)
            {
                holder = new ChildHolder();
                convertView = inflater.Inflate(Resource.Layout.AuditListQuestion, null);
                holder.errorMessage = convertView.FindViewById<TextView>(Resource.Id.questionErrorMessage);
                holder.questionNumber = convertView.FindViewById<TextView>(Resource.Id.questionNumber);
                holder.questionText = convertView.FindViewById<TextView>(Resource.Id.questionText);
                holder.questionHint = convertView.FindViewById<TextView>(Resource.Id.questionHint);
                holder.answerLayout = convertView.FindViewById<LinearLayout>(Resource.Id.questionAnswerLayout);

                convertView.Tag = holder;
            }

            // Hidden first, so a recycled row never shows the previous question's error. It
            // reappears below only when this question's Error is set.
            holder.errorMessage.Visibility = ViewStates.Gone;
            holder.questionNumber.Text = $"{StringManager.Question} {childData.QuestionNumber.ToString()}";
            // Question and hint text are HTML, and LinkMovementMethod makes links inside them
            // tappable.
            holder.questionText.TextFormatted = Html.FromHtml(childData.Question);
            holder.questionText.MovementMethod = LinkMovementMethod.Instance;
            if (string.IsNullOrEmpty(childData.ShopperHint))
            {
                holder.questionHint.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.questionHint.Visibility = ViewStates.Visible;
                holder.questionHint.TextFormatted = Html.FromHtml(childData.ShopperHint);
                holder.questionHint.MovementMethod = LinkMovementMethod.Instance;
            }
            // RemoveErrorMessageAndState clears Error as soon as the user touches an answer
            // control, so the message is shown only until the next edit.
            if (!string.IsNullOrWhiteSpace(childData.Error))
            {
                holder.errorMessage.Visibility = ViewStates.Visible;
                holder.errorMessage.Text = childData.Error;
            }
            // The old controls and their handlers go away with the views, but the answers those
            // handlers created stay in Answers.
            holder.answerLayout.RemoveAllViews();

            // Restarts the spinner count, so the first selection event of a freshly built select
            // box leaves a shown error in place.
            spinnerCheck = 0;

            // Only the fallback branch below uses this; each builder looks its answer up itself.
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == childData.ProfileDetailHistoryId);
            switch (childData.Type)
            {
                case "Radio Button":
                    CreateRadioGroup(childData, holder);
                    break;
                case "Checkbox":
                    CreateCheckBox(childData, holder);
                    break;
                case "Text box (multi line)":
                case "Text box (single line)":
                    // Single-line mode is chosen when the type text contains "single", so both
                    // text box types share one builder.
                    CreateTextBox(childData, holder, childData.Type.Contains("single"));
                    break;
                case "Grid":
                    CreateGridGroup(childData, holder);
                    break;
                case "NPS":
                    CreateNPSGroup(childData, holder);
                    break;
                case "Time (mins:secs)":
                    CreateTimeMinsSecsGroup(childData, holder);
                    break;
                case "Select box":
                    CreateSelectGroup(childData, holder);
                    break;
                case "Currency":
                    CreateCurrencyGroup(childData, holder);
                    break;
                case "Temperature":
                    CreateTemperatureGroup(childData, holder);
                    break;
                case "Date":
                    CreateDatePicker(childData, holder);
                    break;
                case "Image":
                    CreateImageRadioGroup(childData, holder);
                    break;
                case "Ranged Number":
                    CreateRangedNumberInput(childData, holder);
                    break;
                case "Time (HH:mm)":
                    CreateHourMinGroup(childData, holder);
                    break;
                case "Auto Fill":
                    CreateAutocomplete(childData, holder);
                    break;
                default: // Unknown type
                    // An unknown type shows its type name. If no answer exists yet, it gets one
                    // that holds the first option's id and the comment "unknowntype". That answer
                    // is valid when the 11-character comment is longer than the option's
                    // MinValidation: MinValidation 5 gives valid, while 11 or more gives invalid.
                    TextView typeText = new TextView(context) { Text = childData.Type };
                    holder.answerLayout.AddView(typeText);
                    if (currentAnswer == null)
                    {
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>()
                        };
                        // Every value here comes from the first option, so a question with no
                        // options throws at First().
                        currentAnswer.AnswerBankHisId.Add(childData.Answers.First().Value.AnswerBankHisId);
                        currentAnswer.ProfileDetailHistoryId = childData.Answers.First().Value.ProfileDetailHistoryId;
                        currentAnswer.QcatHisId = childData.Answers.First().Value.QcathisId;
                        currentAnswer.Comments = "unknowntype";
                        if (currentAnswer.Comments.Count() > childData.Answers.First().Value.MinValidation)
                        {
                            currentAnswer.Validated = true;
                        }
                        else
                        {
                            currentAnswer.Validated = false;
                        }
                        Answers.Answers.Add(currentAnswer);
                    }
                    break;
            }
            return convertView;
        }

        /// <summary>
        /// Groups are not served as objects; GetGroupView reads its category from dataIDs and
        /// mainData.
        /// </summary>
        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        /// <summary>
        /// Binds a category header. It reuses the holder when possible, colours the background
        /// according to ReportManager.IsCategoryCompleted over the category's shown questions,
        /// marks the indicator as selected while the group is expanded, and sets the label.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            ParentHolder holder = null;
            if (convertView != null)
            {
                holder = convertView.Tag as ParentHolder;
            }
            if (holder == null)
            {
                holder = new ParentHolder();
                convertView = inflater.Inflate(Resource.Layout.AuditListCategory, null);
                holder.background = convertView.FindViewById<RelativeLayout>(Resource.Id.categoryBackground);
                holder.categoryText = convertView.FindViewById<TextView>(Resource.Id.categoryText);
                holder.groupIndicator = convertView.FindViewById<ImageView>(Resource.Id.groupIndicator);

                convertView.Tag = holder;
            }

            string categoryId = dataIDs.Keys.ToList()[groupPosition];
            CategoryObject categoryData = mainData[categoryId];

            bool isComplete = ReportManager.IsCategoryCompleted(dataIDs[categoryId], categoryData, Answers);
            holder.background.SetBackgroundResource(isComplete ? Resource.Color.Tab_Goodz_One : Resource.Color.Main_Background);
            holder.groupIndicator.Selected = isExpanded;
            holder.categoryText.Text = categoryData.Name;
            // Gives each header a 1-based section label; for example, group 0 becomes section1.
            convertView.ContentDescription = $"section{groupPosition + 1}";
            return convertView;
        }
        /// <summary>
        /// Index of the last expanded group, or -1 before any group has been expanded.
        /// </summary>
        int previouslySelectedGroup = -1;
        /// <summary>
        /// Collapsing the earlier group before the base call means that opening group 3 while group
        /// 1 is open leaves only group 3 open. Reopening the same group collapses nothing.
        /// </summary>
        public override void OnGroupExpanded(int groupPosition)
        {
            if ((previouslySelectedGroup != -1) && (previouslySelectedGroup != groupPosition))
            {
                expandableListView.CollapseGroup(previouslySelectedGroup);
            }
            base.OnGroupExpanded(groupPosition);
            previouslySelectedGroup = groupPosition;
        }

        /// <summary>
        /// Every collapse saves Answers in the background, then hides the soft keyboard and clears
        /// focus, so an edit box in the closing group does not keep focus.
        /// </summary>
        public override void OnGroupCollapsed(int groupPosition)
        {
            Activity contextActivity = (Activity)context;
            SaveChanges();
            View vi = contextActivity?.CurrentFocus;
            if (vi != null)
            {
                InputMethodManager inputManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                // The window token comes from the window's currently focused view, the same view
                // read into vi just above.
                inputManager.HideSoftInputFromWindow(contextActivity.Window.CurrentFocus.WindowToken,
                   HideSoftInputFlags.None);
                vi.ClearFocus();
            }
            base.OnGroupCollapsed(groupPosition);
        }

        /// <summary>
        /// Starts the save on a worker task and returns at once. A shopper's report (isAudit false)
        /// is submitted through LeviathanManager.SubmitReport. An audit writes Answers to the
        /// saved-answers file for this user and job, but only while saveChanges is true. Any
        /// exception is swallowed, so a failed save gives the caller no sign.
        /// </summary>
        public void SaveChanges()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (!isAudit)
                    {
                        LeviathanManager.SubmitReport(securityKey, jobID, StaticHelper.Locale, Answers, true);
                    }
                    else if (saveChanges)
                    {
                        FileManager.SaveItem<AnswersRequest>(LeviathanManager.GetSavedReportAnswersFileName(userID, jobID), Answers);
                    }
                }
                catch (System.Exception)
                {
                    //Ignore since completely async
                }

            });

        }

        /// <summary>
        /// Takes what the speech and media screens that a comment started return, for the
        /// question whose id they carry. Spoken text is added to that question's comment. A photo
        /// or video is kept as that question's image: an audit keeps it in the local files until
        /// the job is uploaded, a shopper's report sends it to the server.
        /// </summary>
        public async Task OnCommentResult(int requestCode, Result resultCode, Intent data)
        {
            // A cancelled or failed screen changes nothing and triggers no redraw.
            if (resultCode != Result.Ok)
            {
                return;
            }
            if (requestCode == StaticHelper.CODE_SPEECH_TO_TEXT_ACTIVITY)
            {
                string spokenText = data.GetStringExtra(SpeechToTextActivity.KEY_SPOKEN_TEXT);
                // The question id arrives as an int extra, with -1 as the fallback, and every
                // answer of that question, such as each grid row's answer, gets the text. An empty
                // comment is replaced; otherwise the text is appended after a space, so "hello"
                // followed by spoken "world" becomes "hello world".
                foreach (AnswerRequest answer in Answers.Answers.FindAll(x => x.ProfileDetailHistoryId == data.GetIntExtra(SpeechToTextActivity.KEY_EXTRA_INT, -1)))
                {
                    answer.Comments = string.IsNullOrEmpty(answer.Comments) ? spokenText : answer.Comments + " " + spokenText;
                }
            }
            else if (requestCode == StaticHelper.CODE_MEDIA_ACTIVITY && data.GetSerializableExtra(MediaActivity.KEY_MEDIA_FILE) is Java.IO.File file)
            {
                // The media file arrives as a serializable extra. The request uses the question id
                // as both ImageId and ProfiledethisId and carries that question's current comment,
                // which is null when the question has no answer.
                string id = data.GetIntExtra(MediaActivity.KEY_EXTRA_INT, -1).ToString();
                var request = new ImageUploadRequest { ImageId = id, ProfiledethisId = id, Comments = Answers.Answers.Find(x => x.ProfileDetailHistoryId.ToString() == id)?.Comments };
                // Videos are sent by path and file name; photos are resized, JPEG encoded and
                // embedded inline as base64 text.
                if (data.GetBooleanExtra(MediaActivity.KEY_IS_VIDEO, false))
                {
                    request.VideoFilePath = file.Path;
                    request.FileName = file.Name;
                }
                else
                {
                    // As the expenses' images: at most 1600x1200, JPEG quality 50, in base64.
                    var stream = new System.IO.MemoryStream();
                    BitmapHelpers.LoadAndResizeBitmap(file.Path, 1600, 1200).Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                    request.ImageData = "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
                }
                // Because of the await, NotifyDataSetChanged below runs only after the image has
                // been stored or posted. A failure in either call propagates to the caller and
                // skips the redraw.
                if (isAudit)
                {
                    await FileManager.SaveImageToLocal(jobID, userID, request, true);
                }
                else
                {
                    await LeviathanManager.PostImage(securityKey, jobID, StaticHelper.Locale, request);
                }
            }
            // Reached for speech results, media results and any other OK result; the redraw shows
            // the changed comment.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Rows are not selectable, so taps go to the controls inside them.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return false;
        }

        /// <summary>
        /// One group for each category key in dataIDs.
        /// </summary>
        public override int GroupCount => dataIDs.Keys.Count;

        public override bool HasStableIds => true;

        /// <summary>
        /// Besides the adapter's own notification, invalidating the list makes visible rows rebind,
        /// so their controls are rebuilt from the changed Answers.
        /// </summary>
        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            expandableListView.InvalidateViews();
        }

        /// <summary>
        /// Hides the row's error and clears the question's Error, so the message does not come back
        /// on the next GetChildView.
        /// </summary>
        private void RemoveErrorMessageAndState(QuestionObject questionData, ChildHolder holder)
        {
            holder.errorMessage.Visibility = ViewStates.Gone;
            questionData.Error = null;
        }

        /// <summary>
        /// Radio question: one button per non-NA option inside a RadioGroup, plus a comment group.
        /// Picking an option makes it the answer's only id, runs the show/hide query for that
        /// option, and sets the comment bounds from it.
        /// </summary>
        public void CreateRadioGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
            RadioGroup radioGroup = (RadioGroup)inflater.Inflate(Resource.Layout.AuditListQuestionRadioGroup, null);

            if (currentAnswer != null)
            {
                // With a stored answer, the comment group takes its bounds from the first selected
                // option and shows the stored comment, and Validated is set at once from the
                // restored text.
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MinValidation;
                commentTextGroup.MaxValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MaxValidation;
                commentTextGroup.SetText(currentAnswer.Comments);
                currentAnswer.Validated = commentTextGroup.IsValid;
            }
            // Counter for the ContentDescription labels. It advances only for shown buttons, so NA
            // options leave no gap; for example, options A, NA and B are labelled a1 and a2.
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                if (!answer.Value.NA)
                {
                    RadioButton rb = (RadioButton)inflater.Inflate(Resource.Layout.AuditListQuestionRadioGroupRadioButton, null);
                    rb.Text = answer.Value.Response;
                    rb.Tag = answer.Key;
                    rb.ContentDescription = $"q{questionData.QuestionNumber}a{i}";
                    radioGroup.AddView(rb);
                    LinearLayout.LayoutParams p = (LinearLayout.LayoutParams)rb.LayoutParameters;
                    p.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context, StaticHelper.INPUT_MARGIN_BOTTOM));
                    rb.LayoutParameters = p;
                    i++;
                    // The stored choice is checked before CheckedChange is attached below, so
                    // restoring it does not run the handler.
                    if ((currentAnswer != null) && currentAnswer.AnswerBankHisId.Contains(answer.Value.AnswerBankHisId))
                    {
                        rb.Checked = true;
                    }
                }
            }

            // Comment edits are stored only once an answer exists; text typed before any option is
            // picked is not kept.
            commentTextGroup.commentTextChanged += (string newText) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                if (currentAnswer != null)
                {
                    currentAnswer.Comments = newText;
                }
            };
            // A valid comment marks the answer valid only while exactly one option is chosen,
            // while an invalid comment always clears it. When an option is set, the show/hide
            // query runs again for its last id through the mainData key chain, and the list
            // redraws if the query reports a change.
            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                if (currentAnswer != null)
                {
                    if (isValid)
                    {
                        if (currentAnswer.AnswerBankHisId.Count == 1)
                        {
                            currentAnswer.Validated = true;
                        }
                    }
                    else
                    {
                        currentAnswer.Validated = false;
                    }

                    if (currentAnswer.AnswerBankHisId.Any())
                    {
                        if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                        {
                            NotifyDataSetChanged();
                        }
                    }
                }
                InvokeValidationChangedEvent();
            };

            // The answer is created on the first pick and then shared through the captured
            // variable, so later picks and the comment handlers reuse it. Its id list is cleared
            // before the new id is added, which keeps a single choice.
            radioGroup.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs e) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                string answerId = ((RadioButton)radioGroup.FindViewById(e.CheckedId)).Tag.ToString();
                AnswerObject answerObject = questionData.Answers[answerId];
                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int>(),
                        ProfileDetailHistoryId = answerObject.ProfileDetailHistoryId,
                        QcatHisId = answerObject.QcathisId,
                        Comments = ""
                    };
                    Answers.Answers.Add(currentAnswer);
                }
                currentAnswer.AnswerBankHisId.Clear();
                currentAnswer.AnswerBankHisId.Add(answerObject.AnswerBankHisId);

                // A true result redraws every row, which rebuilds this question's controls from
                // Answers as well.
                if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers))
                {
                    NotifyDataSetChanged();
                }
                // The comment group is enabled once an option is chosen and takes that option's
                // MinValidation and MaxValidation.
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = answerObject.MinValidation;
                commentTextGroup.MaxValue = answerObject.MaxValidation;
            };
            holder.answerLayout.AddView(radioGroup);
            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Image question: follows the same flow as CreateRadioGroup, but the options are shown by
        /// ImageRadioGridAdapter in a grid and picked by tapping.
        /// </summary>
        public void CreateImageRadioGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);

            ImageRadioGridView radioGroup = (ImageRadioGridView)inflater.Inflate(Resource.Layout.AuditQuestionImageRadioGroup, null);

            if (currentAnswer != null)
            {
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MinValidation;
                commentTextGroup.MaxValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MaxValidation;
                commentTextGroup.SetText(currentAnswer.Comments);
                currentAnswer.Validated = commentTextGroup.IsValid;
            }


            ImageRadioGridAdapter radioGridAdapter = new ImageRadioGridAdapter(context,questionData.Answers.ToList(),currentAnswer);
            radioGroup.Adapter = radioGridAdapter;
            
            commentTextGroup.commentTextChanged += (string newText) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                if (currentAnswer != null)
                {
                    currentAnswer.Comments = newText;
                }
            };
            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                if (currentAnswer != null)
                {
                    if (isValid)
                    {
                        if (currentAnswer.AnswerBankHisId.Count == 1)
                        {
                            currentAnswer.Validated = true;
                        }
                    }
                    else
                    {
                        currentAnswer.Validated = false;
                    }

                    if (currentAnswer.AnswerBankHisId.Any())
                    {
                        if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                        {
                            NotifyDataSetChanged();
                        }
                    }
                }
                InvokeValidationChangedEvent();
            };

            // A tap clears Selected on every option the adapter holds, marks the tapped one and
            // refreshes the grid, so only one image shows as chosen. The answer then keeps only
            // that option's id.
            radioGroup.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
            {
                RemoveErrorMessageAndState(questionData, holder);

                radioGridAdapter.Answers.ForEach(x => x.Value.Selected = false);

                var answerObject = (AnswerObject)radioGridAdapter[args.Position].Value;
                answerObject.Selected = true;
                radioGridAdapter.NotifyDataSetChanged();

                if(currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int>(),
                        ProfileDetailHistoryId = answerObject.ProfileDetailHistoryId,
                        QcatHisId = answerObject.QcathisId,
                        Comments = ""
                    };
                    Answers.Answers.Add(currentAnswer);
                }

                currentAnswer.AnswerBankHisId.Clear();
                currentAnswer.AnswerBankHisId.Add(answerObject.AnswerBankHisId);


                if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers))
                {
                    NotifyDataSetChanged();
                }
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = answerObject.MinValidation;
                commentTextGroup.MaxValue = answerObject.MaxValidation;


            };
            holder.answerLayout.AddView(radioGroup);
            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Checkbox question: one box per non-NA option, plus a comment group that is always
        /// enabled. The answer holds the id of every ticked option, and the comment bounds are the
        /// largest MinValidation and the largest MaxValidation among those options.
        /// </summary>
        public void CreateCheckBox(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
            commentTextGroup.Enabled = true;
            commentTextGroup.IsValid = true;
            // A missing answer is created at once, with nothing ticked and marked invalid, and the
            // count is raised so the new entry is included.
            if (currentAnswer == null)
            {
                currentAnswer = new AnswerRequest()
                {
                    AnswerBankHisId = new List<int>(),
                    ProfileDetailHistoryId = questionData.ProfileDetailHistoryId,
                    QcatHisId = questionData.Answers.First().Value.QcathisId,
                    Comments = "",
                    Validated = false
                };
                Answers.Answers.Add(currentAnswer);
                InvokeValidationChangedEvent();
            }
            else
            {
                commentTextGroup.SetText(currentAnswer.Comments);
            }
            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                // A valid comment counts only while an option is ticked.
                currentAnswer.Validated = isValid && currentAnswer.AnswerBankHisId.Any();
                if (currentAnswer.AnswerBankHisId.Any())
                {
                    if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                    {
                        NotifyDataSetChanged();
                    }
                }
                InvokeValidationChangedEvent();
            };

            commentTextGroup.commentTextChanged += (string obj) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                currentAnswer.Comments = obj;
            };

            // Bounds come from the stored ticks: options with MinValidation 0 and 5 and
            // MaxValidation 100 and 50 give bounds of 5 and 100. With nothing ticked, the bounds
            // are left as the comment group set them.
            if (currentAnswer.AnswerBankHisId.Any())
            {
                int minValue = 0;
                int maxValue = 0;
                foreach (int answerId in currentAnswer.AnswerBankHisId)
                {
                    AnswerObject answer = questionData.Answers[answerId.ToString()];
                    if (answer.MinValidation > minValue)
                    {
                        minValue = answer.MinValidation;
                    }
                    if (answer.MaxValidation > maxValue)
                    {
                        maxValue = answer.MaxValidation;
                    }
                }
                commentTextGroup.MinValue = minValue;
                commentTextGroup.MaxValue = maxValue;
            }
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                if (!answer.Value.NA)
                {
                    CheckBox cb = (CheckBox)inflater.Inflate(Resource.Layout.AuditListQuestionCheckBoxGroupCheckBox, null);
                    cb.Text = answer.Value.Response;
                    cb.Tag = answer.Key;
                    cb.ContentDescription = $"q{questionData.QuestionNumber}a{i}";
                    holder.answerLayout.AddView(cb);
                    LinearLayout.LayoutParams p = (LinearLayout.LayoutParams)cb.LayoutParameters;
                    p.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context, StaticHelper.INPUT_MARGIN_BOTTOM));
                    cb.LayoutParameters = p;
                    i++;
                    // Stored ticks are restored before CheckedChange is attached, so they do not
                    // add their ids a second time.
                    if (currentAnswer.AnswerBankHisId.Contains(answer.Value.AnswerBankHisId))
                    {
                        cb.Checked = true;
                    }
                    // The foreach variable is fresh on each pass, so each box's handler uses its
                    // own option key.
                    cb.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) =>
                    {
                        RemoveErrorMessageAndState(questionData, holder);
                        AnswerObject answerObject = questionData.Answers[answer.Key];
                        // Ticking a box adds its id and runs the show/hide query for that option;
                        // unticking only removes the id and runs no query.
                        if (e.IsChecked)
                        {
                            currentAnswer.AnswerBankHisId.Add(answerObject.AnswerBankHisId);
                            if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers))
                            {
                                NotifyDataSetChanged();
                            }
                        }
                        else
                        {
                            currentAnswer.AnswerBankHisId.Remove(answerObject.AnswerBankHisId);
                        }
                        // While any ticks remain, the bounds are recomputed from all of them, as
                        // above. When none are left, the answer is made invalid and the count is
                        // raised.
                        if (currentAnswer.AnswerBankHisId.Any())
                        {
                            int minValue = 0;
                            int maxValue = 0;
                            foreach (int answerId in currentAnswer.AnswerBankHisId)
                            {
                                AnswerObject selectedAnswer = questionData.Answers[answerId.ToString()];
                                if (selectedAnswer.MinValidation > minValue)
                                {
                                    minValue = selectedAnswer.MinValidation;
                                }
                                if (selectedAnswer.MaxValidation > maxValue)
                                {
                                    maxValue = selectedAnswer.MaxValidation;
                                }
                            }
                            commentTextGroup.MinValue = minValue;
                            commentTextGroup.MaxValue = maxValue;
                        }
                        else
                        {
                            currentAnswer.Validated = false;
                            InvokeValidationChangedEvent();
                        }
                    };
                }
            }
            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Free text question: one comment group per option, each writing into the same answer. The
        /// answer starts with the option's id and is valid at once only when MinValidation is 0;
        /// after that, its validity follows the group's ValidationChanged.
        /// </summary>
        public void CreateTextBox(QuestionObject questionData, ChildHolder holder, bool isSingleLine)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                CommentTextGroup textBoxGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
                textBoxGroup.editText.ContentDescription = $"q{questionData.QuestionNumber}textBox";
                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int> { answer.Value.AnswerBankHisId },
                        ProfileDetailHistoryId = answer.Value.ProfileDetailHistoryId,
                        QcatHisId = answer.Value.QcathisId,
                        Comments = ""
                    };
                    if (answer.Value.MinValidation == 0)
                    {
                        currentAnswer.Validated = true;
                    }
                    InvokeValidationChangedEvent();
                    Answers.Answers.Add(currentAnswer);
                }
                textBoxGroup.Enabled = true;
                // The stored comment is put in before commentTextChanged is attached, so restoring
                // the text does not count as an edit.
                textBoxGroup.SetText(currentAnswer.Comments);
                textBoxGroup.MinValue = answer.Value.MinValidation;
                textBoxGroup.ValidationChanged += (bool isValid) =>
                {
                    currentAnswer.Validated = isValid;
                    InvokeValidationChangedEvent();
                };
                textBoxGroup.commentTextChanged += (string obj) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    currentAnswer.Comments = obj;
                };

                textBoxGroup.MinValue = answer.Value.MinValidation;
                textBoxGroup.MaxValue = answer.Value.MaxValidation;

                holder.answerLayout.AddView(textBoxGroup.parentView);
            }
        }

        /// <summary>
        /// Date question: a comment group in Date mode whose edit text opens a DatePickerDialog
        /// when clicked. The answer stores the date as round-trip ISO 8601 text with the local
        /// offset. The box shows the date as day-month-year for the UK locale and as month-day-year
        /// elsewhere.
        /// </summary>
        public void CreateDatePicker(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber, false, "Date");
                commentTextGroup.editText.ContentDescription = $"q{questionData.QuestionNumber}dateBox";
                // The box is not focusable, so no keyboard appears and a tap goes to the Click
                // handler below.
                commentTextGroup.editText.Clickable = true;
                commentTextGroup.editText.Focusable = false;
                commentTextGroup.editText.FocusableInTouchMode = false;
                commentTextGroup.editText.SetCursorVisible(false);
                // Today is the dialog's starting date until a stored answer or a pick replaces it;
                // the click handler reads this captured variable.
                DateTime selectedDate = DateTime.Now;

                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int> { answer.Value.AnswerBankHisId },
                        ProfileDetailHistoryId = answer.Value.ProfileDetailHistoryId,
                        QcatHisId = answer.Value.QcathisId,
                        Comments = ""
                    };

                    if (answer.Value.MinValidation == 0)
                    {
                        currentAnswer.Validated = true;
                    }
                    InvokeValidationChangedEvent();
                    Answers.Answers.Add(currentAnswer);
                }
                commentTextGroup.Enabled = true;
                if (!string.IsNullOrEmpty(currentAnswer.Comments))
                {
                    // RoundtripKind keeps the kind that the stored text carries. The shown text
                    // has no leading zeros, so day 5 of month 3 shows as 5-3 followed by the year
                    // in the UK, and as 3-5 followed by the year elsewhere.
                    selectedDate = DateTime.Parse(currentAnswer.Comments, null, DateTimeStyles.RoundtripKind);
                    var dateString = $"{(StaticHelper.Locale == ELocale.UK ? selectedDate.Day : selectedDate.Month)}-{(StaticHelper.Locale == ELocale.UK ? selectedDate.Month : selectedDate.Day)}-{selectedDate.Year}";
                    commentTextGroup.SetText(dateString);
                }
                commentTextGroup.MinValue = answer.Value.MinValidation;
                commentTextGroup.editText.Click += (object sender, EventArgs args) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    // Records which question opened the dialog, so that only this question's
                    // DateSelected handlers act on the result.
                    dateDialogQuestion = questionData;
                    DatePickerDialog dialog = new DatePickerDialog(context, this, selectedDate.Year, selectedDate.Month, selectedDate.Day);
                    dialog.UpdateDate(selectedDate);
                    dialog.Show();
                };
                // Each bind of a date row adds another handler to this adapter-wide event. The
                // check on dateDialogQuestion lets only the handlers for the question that opened
                // the dialog respond.
                DateSelected += (DateTime date) =>
                {
                    if (dateDialogQuestion != questionData)
                    {
                        return;
                    }
                    RemoveErrorMessageAndState(questionData, holder);
                    selectedDate = date;
                    string displayDate = $"{(StaticHelper.Locale == ELocale.UK ? selectedDate.Day : selectedDate.Month)}-{(StaticHelper.Locale == ELocale.UK ? selectedDate.Month : selectedDate.Day)}-{selectedDate.Year}";
                    commentTextGroup.SetText(displayDate);
                    // Comments is assigned after SetText, so the stored value ends up in ISO form
                    // with the device's offset for that date, even if the text change handler
                    // below copies the display text first.
                    DateTimeOffset currentDate = new DateTimeOffset(date, System.TimeZoneInfo.Local.GetUtcOffset(date));
                    currentAnswer.Comments = currentDate.ToString("o");
                    InvokeValidationChangedEvent();
                };
                commentTextGroup.ValidationChanged += (bool isValid) =>
                {
                    currentAnswer.Validated = isValid;
                    InvokeValidationChangedEvent();
                };
                commentTextGroup.commentTextChanged += (string obj) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    currentAnswer.Comments = obj;
                };
                commentTextGroup.MinValue = answer.Value.MinValidation;
                commentTextGroup.MaxValue = answer.Value.MaxValidation;
                holder.answerLayout.AddView(commentTextGroup.parentView);
            }
        }

        event Action<DateTime> DateSelected;

        /// <summary>
        /// Android's DatePicker counts months from 0, hence the +1 before the DateTime is built and
        /// passed to DateSelected.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            DateSelected?.Invoke(new DateTime(year, monthOfYear + 1, dayOfMonth));
        }

        /// <summary>
        /// Grid question: a heading and a radio group for each grid row, all sharing one comment
        /// group placed after the rows. Each row has its own AnswerRequest, told apart by
        /// RadioGridHisId, and the shared comment is copied into every row's answer.
        /// </summary>
        public void CreateGridGroup(QuestionObject questionData, ChildHolder holder)
        {
            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
            List<AnswerRequest> currentAnswers = Answers.Answers.FindAll(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId).ToList();
            // With stored answers, the bounds are the largest MinValidation and MaxValidation over
            // each row's chosen option, the text comes from the first row's answer, and every
            // row's Validated is set from it.
            if (currentAnswers != null && currentAnswers.Count > 0)
            {
                commentTextGroup.Enabled = true;
                int minValue = 0;
                int maxValue = 0;
                foreach (AnswerRequest currentAnswer in currentAnswers)
                {
                    GridAnswerObject answer = questionData.GridQuestions[currentAnswer.RadioGridHisId.ToString()].Answers[currentAnswer.AnswerBankHisId.First().ToString()];
                    if (answer.MinValidation > minValue)
                    {
                        minValue = answer.MinValidation;
                    }
                    if (answer.MaxValidation > maxValue)
                    {
                        maxValue = answer.MaxValidation;
                    }
                }
                commentTextGroup.MinValue = minValue;
                commentTextGroup.MaxValue = maxValue;
                commentTextGroup.SetText(currentAnswers.First().Comments);
                currentAnswers.ForEach(x => x.Validated = commentTextGroup.IsValid);
            }

            // Rows are numbered from 1 for their ContentDescription labels.
            int subCnt = 1;
            foreach (KeyValuePair<string, GridQuestionObject> grids in questionData.GridQuestions)
            {
                CreateGridQuestion(questionData, grids.Value, holder, commentTextGroup, subCnt);
                subCnt++;
            }
            // Answers are looked up again on each change, so rows first answered after this build
            // also receive the comment.
            commentTextGroup.commentTextChanged += (string newText) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                currentAnswers = Answers.Answers.FindAll(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId).ToList();
                if (currentAnswers != null)
                {
                    foreach (AnswerRequest currentAnswer in currentAnswers)
                    {
                        currentAnswer.Comments = newText;
                    }
                }
            };
            // Every row's answer takes the new validity, and the show/hide query runs again for
            // each answered row's option.
            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                currentAnswers = Answers.Answers.FindAll(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId).ToList();
                if (currentAnswers != null)
                {
                    foreach (AnswerRequest currentAnswer in currentAnswers)
                    {
                        currentAnswer.Validated = isValid;
                        if (currentAnswer.RadioGridHisId != null && currentAnswer.AnswerBankHisId.Any())
                        {
                            if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].GridQuestions[$"{currentAnswer.RadioGridHisId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                            {
                                NotifyDataSetChanged();
                            }
                        }
                    }
                }
                InvokeValidationChangedEvent();
            };

            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Builds one grid row: a heading and its own RadioGroup. Picking an option makes the row's
        /// answer hold only that id, copying in the shared comment text when the answer is first
        /// created. The comment bounds are then recomputed across all rows of the question.
        /// </summary>
        public void CreateGridQuestion(QuestionObject questionData, GridQuestionObject gridQuestionData, ChildHolder holder, CommentTextGroup commentTextGroup, int subCnt)
        {
            // The row's answer is found by RadioGridHisId alone, so row ids must be unique across
            // the whole answer list.
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.RadioGridHisId == gridQuestionData.RadioGridHisId);
            TextView question = (TextView)inflater.Inflate(Resource.Layout.AuditListQuestionGridRadioGroupText, null);
            question.Text = gridQuestionData.GridQuestion;
            holder.answerLayout.AddView(question);
            RadioGroup gridRadioGroup = (RadioGroup)inflater.Inflate(Resource.Layout.AuditListQuestionGridRadioGroup, null);
            holder.answerLayout.AddView(gridRadioGroup);

            int i = 1;
            foreach (KeyValuePair<string, GridAnswerObject> answer in gridQuestionData.Answers)
            {
                if (!answer.Value.NA)
                {
                    RadioButton rb = (RadioButton)inflater.Inflate(Resource.Layout.AuditListQuestionRadioGroupRadioButton, null);
                    rb.Text = answer.Value.Response;
                    rb.Tag = answer.Key;
                    // Labels combine question, row and option; for example, q4sub2a3 is the third
                    // shown option of row 2 in question 4.
                    rb.ContentDescription = $"q{questionData.QuestionNumber}sub{subCnt}a{i}";
                    gridRadioGroup.AddView(rb);
                    LinearLayout.LayoutParams p = (LinearLayout.LayoutParams)rb.LayoutParameters;
                    p.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(context,StaticHelper.INPUT_MARGIN_BOTTOM));
                    rb.LayoutParameters = p;
                    i++;
                    if ((currentAnswer != null) && currentAnswer.AnswerBankHisId.Contains(answer.Value.AnswerBankHisId))
                    {
                        rb.Checked = true;
                    }
                }
            }
            gridRadioGroup.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs e) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                string answerId = ((RadioButton)gridRadioGroup.FindViewById(e.CheckedId)).Tag.ToString();
                GridAnswerObject answerObject = gridQuestionData.Answers[answerId];
                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int>(),
                        ProfileDetailHistoryId = answerObject.ProfileDetailHistoryId,
                        QcatHisId = answerObject.QcathisId,
                        RadioGridHisId = answerObject.RadioGridHisId,
                        Comments = commentTextGroup.GetText()
                    };
                    Answers.Answers.Add(currentAnswer);
                }
                currentAnswer.AnswerBankHisId.Clear();
                currentAnswer.AnswerBankHisId.Add(answerObject.AnswerBankHisId);
                commentTextGroup.Enabled = true;
                // Bounds cover every answered row: row options with MinValidation 0 and 10 and
                // MaxValidation 200 and 50 give bounds of 10 and 200.
                List<AnswerRequest> currentAnswers = Answers.Answers.FindAll(x => x.ProfileDetailHistoryId == answerObject.ProfileDetailHistoryId).ToList();
                if (currentAnswers != null)
                {
                    int minValue = 0;
                    int maxValue = 0;
                    foreach (AnswerRequest id in currentAnswers)
                    {
                        GridAnswerObject answer = questionData.GridQuestions[id.RadioGridHisId.ToString()].Answers[id.AnswerBankHisId.First().ToString()];
                        if (answer.MinValidation > minValue)
                        {
                            minValue = answer.MinValidation;
                        }
                        if (answer.MaxValidation > maxValue)
                        {
                            maxValue = answer.MaxValidation;
                        }
                    }
                    // The query runs before the new bounds are applied to the comment group.
                    if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers))
                    {
                        NotifyDataSetChanged();
                    }
                    commentTextGroup.MinValue = minValue;
                    commentTextGroup.MaxValue = maxValue;
                }
            };
        }

        /// <summary>
        /// NPS question: a seek bar from 0 to 10, plus a comment group. Each bar position must
        /// match an option whose Response is that number as text, and the comment group stays
        /// disabled until a value is stored.
        /// </summary>
        public void CreateNPSGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
            LinearLayout npsSeekBarLayout = (LinearLayout)inflater.Inflate(Resource.Layout.AuditListQuestionNPSSeekBarGroup, null);
            SeekBar seekbar = npsSeekBarLayout.FindViewById<SeekBar>(Resource.Id.npsSeekBar);
            seekbar.ContentDescription = $"q{questionData.QuestionNumber}slider";
            TextView seekBarText = npsSeekBarLayout.FindViewById<TextView>(Resource.Id.npsSeekBarText);
            seekBarText.Text = "0";
            seekbar.Max = 10;
            commentTextGroup.Enabled = false;
            if (currentAnswer != null)
            {
                // The stored option is found by the answer's first id. A Response that is not a
                // number puts the bar at 0, while the label still shows the Response.
                AnswerObject currentAnswerData = questionData.Answers.Values.ToList<AnswerObject>().Find(x => x.AnswerBankHisId == currentAnswer.AnswerBankHisId.First());
                int progress;
                if (!Int32.TryParse(currentAnswerData.Response, out progress))
                {
                    progress = 0;
                }
                // The bar and comment are restored before the handlers are attached, so restoring
                // them does not replace the answer.
                seekbar.Progress = progress;
                seekBarText.Text = currentAnswerData.Response;
                commentTextGroup.SetText(currentAnswer.Comments);
                currentAnswer.Validated = commentTextGroup.IsValid;
                commentTextGroup.MinValue = currentAnswerData.MinValidation;
                commentTextGroup.MaxValue = currentAnswerData.MaxValidation;
                commentTextGroup.Enabled = true;
            }

            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                // Without a stored value, the comment's validity is not recorded.
                if (currentAnswer != null)
                {
                    currentAnswer.Validated = isValid;
                    if (currentAnswer.AnswerBankHisId.Any())
                    {
                        if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                        {
                            NotifyDataSetChanged();
                        }
                    }
                    InvokeValidationChangedEvent();
                }
            };
            commentTextGroup.commentTextChanged += (string obj) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                currentAnswer.Comments = obj;
            };
            // Each move updates the label and needs an option whose Response equals the position;
            // for example, position 7 needs Response "7", and with no such option an exception is
            // thrown. The new answer is added, the count is raised, and the show/hide query runs
            // for the new option before the comment group takes its bounds.
            seekbar.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs e) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                seekBarText.Text = e.Progress.ToString();
                AnswerObject answerObject = questionData.Answers.Values.ToList<AnswerObject>().Find(x => x.Response == e.Progress.ToString());
                if (answerObject == null)
                {
                    throw new Exception("No Such Value exists in Data.");
                }
                if (currentAnswer != null)
                {
                    // Each move replaces the answer with a new object that keeps the comment box's
                    // text. Handlers from older rows may still hold the replaced object.
                    Answers.Answers.RemoveAll(x => x.ProfileDetailHistoryId == currentAnswer.ProfileDetailHistoryId);
                }
                currentAnswer = new AnswerRequest
                {
                    AnswerBankHisId = new List<int> { answerObject.AnswerBankHisId },
                    ProfileDetailHistoryId = answerObject.ProfileDetailHistoryId,
                    QcatHisId = answerObject.QcathisId,
                    Comments = commentTextGroup.GetText()
                };
                Answers.Answers.Add(currentAnswer);
                InvokeValidationChangedEvent();
                if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers))
                {
                    NotifyDataSetChanged();
                }
                commentTextGroup.MinValue = answerObject.MinValidation;
                commentTextGroup.MaxValue = answerObject.MaxValidation;
                commentTextGroup.Enabled = true;
            };

            holder.answerLayout.AddView(npsSeekBarLayout);
            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Minutes and seconds question: for each option, a pair of edit boxes whose text is stored
        /// in Comments as minutes:seconds. A missing answer is created on the first keystroke from
        /// the question's first option and is valid from the start.
        /// </summary>
        public void CreateTimeMinsSecsGroup(QuestionObject questionData, ChildHolder holder)
        {

            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                View v = inflater.Inflate(Resource.Layout.AuditListQuestionTimeMinuteSeconds, null);
                v.FindViewById<TextView>(Resource.Id.timeTextView).Text = StringManager.Time;
                EditText minuteInput = v.FindViewById<EditText>(Resource.Id.timeMinuteEditText);
                minuteInput.ContentDescription = $"q{questionData.QuestionNumber}a{i}minute";
                EditText secondInput = v.FindViewById<EditText>(Resource.Id.timeSecondEditText);
                secondInput.ContentDescription = $"q{questionData.QuestionNumber}a{i}second";

                // The minutes box passes focus down to the seconds box, and the seconds box's
                // keyboard action is Done.
                minuteInput.NextFocusDownId = Resource.Id.timeSecondEditText;
                secondInput.ImeOptions = ImeAction.Done;

                //Prepopulate times
                if (currentAnswer != null)
                {
                    // A stored comment that does not split into exactly two parts on ':', such as
                    // the empty default, shows as 00 and 00.
                    string[] timeArr = currentAnswer.Comments.Split(':');
                    //Work with default "" comments if there is an answer group present
                    if (timeArr.Count() != 2)
                    {
                        minuteInput.Text = "00";
                        secondInput.Text = "00";
                    }
                    else
                    {
                        string regexMinutes = digitsOnly.Replace(timeArr[0], "");
                        // Minutes longer than three characters fall back to 00. Seconds that parse
                        // as a number are capped at 59, and anything else shows 0, so a stored
                        // 4:75 comes back as 4 and 59.
                        if (regexMinutes.Count() <= 3)
                        {
                            minuteInput.Text = regexMinutes;
                        }
                        else
                        {
                            minuteInput.Text = "00";
                        }
                        string regexSeconds = digitsOnly.Replace(timeArr[1], "");
                        int seconds = 0;
                        
                        if (Int32.TryParse(regexSeconds, out seconds))
                        {
                            if (seconds >= 60)
                            {
                                seconds = 59;
                            }
                        }
                        secondInput.Text = seconds.ToString();
                    }
                }

                // Alters Comment content on TextChange
                minuteInput.TextChanged += (sender, e) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = questionData.Answers.First().Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);
                        InvokeValidationChangedEvent();
                        Answers.Answers.Add(currentAnswer);
                    }

                    // An empty box counts as 00, so minute 5 with an empty seconds box is stored
                    // as 5:00.
                    string minute = String.IsNullOrEmpty(minuteInput.Text) ? $"0{0}" : minuteInput.Text;
                    string second = String.IsNullOrEmpty(secondInput.Text) ? $"0{0}" : secondInput.Text;
                    currentAnswer.Comments = $"{minute}:{second}";
                };

                // Mirrors the minutes handler; both handlers read both boxes, so the stored text
                // is complete whichever box changes.
                secondInput.TextChanged += (sender, e) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = questionData.Answers.First().Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);

                        Answers.Answers.Add(currentAnswer);
                        InvokeValidationChangedEvent();
                    }
                    string minute = String.IsNullOrEmpty(minuteInput.Text) ? $"0{0}" : minuteInput.Text;
                    string second = String.IsNullOrEmpty(secondInput.Text) ? $"0{0}" : secondInput.Text;
                    currentAnswer.Comments = $"{minute}:{second}";
                };
                holder.answerLayout.AddView(v);
            }
        }

        /// <summary>
        /// Select question: a spinner over the non-NA options with a "Please select" hint, plus a
        /// comment group. Choosing an option makes it the answer's only id and sets the comment
        /// bounds from it.
        /// </summary>
        public void CreateSelectGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);

            CommentTextGroup commentTextGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);

            View spinnerGroup = inflater.Inflate(Resource.Layout.AuditListQuestionSpinnerGroup, null);
            Spinner spinner = spinnerGroup.FindViewById<Spinner>(Resource.Id.spinnerGroupSpinner);
            spinner.ContentDescription = $"q{questionData.QuestionNumber}spinner";

            if (currentAnswer != null)
            {
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MinValidation;
                commentTextGroup.MaxValue = questionData.Answers[currentAnswer.AnswerBankHisId.First().ToString()].MaxValidation;
                commentTextGroup.SetText(currentAnswer.Comments);
                currentAnswer.Validated = commentTextGroup.IsValid;
            }

            List<SpinnerItem> items = new List<SpinnerItem>();
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                if (!answer.Value.NA)
                {
                    items.Add(new SpinnerItem { Text = answer.Value.Response, ID = answer.Value.AnswerBankHisId, ContentDescription = $"q{questionData.QuestionNumber}a{i}" });
                    i++;
                }
            }
            // Item ids are the options' AnswerBankHisId values, which ItemSelected uses as keys
            // into questionData.Answers.
            SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(context, items, StringManager.Please_Select);

            spinner.Adapter = spinnerAdapter;

            // The error's visibility is read before the selection is set and applied again
            // afterwards, so an error that was showing stays visible.
            bool hasError = holder.errorMessage.Visibility == ViewStates.Visible;

            if (currentAnswer == null)
            {
                if (hasError)
                {
                    // With no answer, the spinner is set to position Count of the adapter.
                    spinner.SetSelection(spinnerAdapter.Count);
                    holder.errorMessage.Visibility = ViewStates.Visible;
                }
                else
                {
                    spinner.SetSelection(spinnerAdapter.Count);
                }
            }
            else
            {
                // With an answer, the spinner is set to the item whose id is the answer's first
                // id.
                int selectedPosition = items.FindIndex(x => x.ID == currentAnswer.AnswerBankHisId.First());
                if (hasError)
                {
                    spinner.SetSelection(selectedPosition);
                    holder.errorMessage.Visibility = ViewStates.Visible;
                }
                else
                {
                    spinner.SetSelection(selectedPosition);
                }
            }

            commentTextGroup.commentTextChanged += (string newText) =>
            {
                RemoveErrorMessageAndState(questionData, holder);
                if (currentAnswer != null)
                {
                    currentAnswer.Comments = newText;
                }
            };
            commentTextGroup.ValidationChanged += (bool isValid) =>
            {
                if (currentAnswer != null)
                {
                    if (isValid)
                    {
                        if (currentAnswer.AnswerBankHisId.Count == 1)
                        {
                            currentAnswer.Validated = true;
                        }
                    }
                    else
                    {
                        currentAnswer.Validated = false;
                    }

                    if (currentAnswer.AnswerBankHisId.Any())
                    {
                        if (ReportManager.RunShowHideQuery(mainData[$"{currentAnswer.QcatHisId}"].Questions[$"{currentAnswer.ProfileDetailHistoryId}"].Answers[$"{currentAnswer.AnswerBankHisId.Last()}"], mainData, dataIDs, Answers))
                        {
                            NotifyDataSetChanged();
                        }
                    }
                }
                InvokeValidationChangedEvent();
            };

            spinner.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) =>
            {
                // The selection raised for the preset position after a fresh bind arrives while
                // spinnerCheck is 0, so a shown error stays; later picks clear it.
                if (spinnerCheck >= 1)
                {
                    RemoveErrorMessageAndState(questionData, holder);
                }

                long itemID = spinnerAdapter.GetItemId(e.Position);
                // An item id of -1 stands for no option, so nothing is stored and the counter does
                // not advance.
                if (itemID == -1)
                {
                    return;
                }
                AnswerObject answerObject = questionData.Answers[itemID.ToString()];
                bool idChanged = false;
                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int>(),
                        ProfileDetailHistoryId = answerObject.ProfileDetailHistoryId,
                        QcatHisId = answerObject.QcathisId,
                        Comments = ""
                    };
                   Answers.Answers.Add(currentAnswer);
                }
                // The id list changes only when a different option is picked, and only then can a
                // true show/hide result cause a redraw. The query itself still runs every time,
                // because it is evaluated first. This keeps the selection restored after a redraw
                // from triggering another redraw.
                if (!currentAnswer.AnswerBankHisId.Contains(answerObject.AnswerBankHisId))
                {
                    currentAnswer.AnswerBankHisId.Clear();
                    currentAnswer.AnswerBankHisId.Add(answerObject.AnswerBankHisId);
                    idChanged = true;
                }

                if (ReportManager.RunShowHideQuery(answerObject, mainData, dataIDs, Answers) && idChanged)
                {
                    NotifyDataSetChanged();
                }
                spinnerCheck++;
                commentTextGroup.Enabled = true;
                commentTextGroup.MinValue = answerObject.MinValidation;
                commentTextGroup.MaxValue = answerObject.MaxValidation;
            };
            holder.answerLayout.AddView(spinnerGroup);
            holder.answerLayout.AddView(commentTextGroup.parentView);
        }

        /// <summary>
        /// Currency question: a number edit box per option. The comment holds the typed text, and
        /// the answer is valid exactly when that text is non-empty.
        /// </summary>
        public void CreateCurrencyGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);

            // The stored comment is passed through digitsOnly before display, and the result is
            // kept in the answer.
            if (currentAnswer != null)
            {
                string result = digitsOnly.Replace(currentAnswer.Comments, "");
                currentAnswer.Comments = result;
            }
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                View v = inflater.Inflate(Resource.Layout.AuditListQuestionNumberText, null);

                EditText input = v.FindViewById<EditText>(Resource.Id.numberEditText);
                input.ContentDescription = $"q{questionData.QuestionNumber}a{i}";
                if (currentAnswer != null)
                {
                    if (!string.IsNullOrEmpty(currentAnswer.Comments))
                    {
                        input.Text = currentAnswer.Comments;
                    }
                }
                // The first keystroke creates the answer from this option, valid at creation. The
                // typed text then replaces the comment and decides validity, and the count is
                // raised.
                input.TextChanged += (object sender, TextChangedEventArgs e) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = answer.Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);
                        InvokeValidationChangedEvent();
                        Answers.Answers.Add(currentAnswer);
                    }
                    if (currentAnswer != null)
                    {
                        currentAnswer.Comments = e.Text.ToString();

                        currentAnswer.Validated = !string.IsNullOrEmpty(currentAnswer.Comments);
                    }
                    InvokeValidationChangedEvent();
                };
                holder.answerLayout.AddView(v);
            }
        }

        /// <summary>
        /// Temperature question: same flow as currency, with a unit label of ℉ when the auditor
        /// configuration sets TemperatureInF to true and ℃ otherwise, including when it is unset.
        /// </summary>
        public void CreateTemperatureGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);

            if (currentAnswer != null)
            {
                string result = digitsOnly.Replace(currentAnswer.Comments, "");
                currentAnswer.Comments = result;
            }
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                View v = inflater.Inflate(Resource.Layout.AuditListQuestionTemperature, null);

                EditText input = v.FindViewById<EditText>(Resource.Id.numberEditText);
                input.ContentDescription = $"q{questionData.QuestionNumber}a{i}";
                TextView unit = v.FindViewById<TextView>(Resource.Id.unitText);
                unit.Text = AuditorConfiguration.Get.TemperatureInF.HasValue && AuditorConfiguration.Get.TemperatureInF.Value ? "℉" : "℃";
                if (currentAnswer != null)
                {
                    input.Text = currentAnswer.Comments;
                }
                input.TextChanged += (object sender, TextChangedEventArgs e) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = answer.Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);
                        InvokeValidationChangedEvent();
                        Answers.Answers.Add(currentAnswer);
                    }
                    if (currentAnswer != null)
                    {
                        currentAnswer.Comments = e.Text.ToString();

                        currentAnswer.Validated = !string.IsNullOrEmpty(currentAnswer.Comments);
                    }
                    InvokeValidationChangedEvent();
                };
                holder.answerLayout.AddView(v);
            }
        }

        /// <summary>
        /// Ranged number question: works like currency, but a stored comment is kept only if, after
        /// digitsOnly, it parses as an int, and it is then rewritten as that number. For example,
        /// 007 becomes 7, while abc or an empty comment becomes empty.
        /// </summary>
        public void CreateRangedNumberInput(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);

            if (currentAnswer != null)
            {
                string result = digitsOnly.Replace(currentAnswer.Comments, "");
                int value = 0;
                if (!string.IsNullOrEmpty(result) && int.TryParse(result, out value))
                {
                    currentAnswer.Comments = value.ToString();
                }
                else
                {
                    currentAnswer.Comments = "";
                }
            }
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                View v = inflater.Inflate(Resource.Layout.AuditListQuestionRangedNumber, null);

                EditText input = v.FindViewById<EditText>(Resource.Id.numberEditText);
                input.ContentDescription = $"q{questionData.QuestionNumber}a{i}";
                if (currentAnswer != null)
                {
                    input.Text = currentAnswer.Comments;
                }
                // Typed text is stored as it is; only the reload above normalises it.
                input.TextChanged += (object sender, TextChangedEventArgs e) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = answer.Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);
                        InvokeValidationChangedEvent();
                        Answers.Answers.Add(currentAnswer);
                    }
                    if (currentAnswer != null)
                    {
                        currentAnswer.Comments = e.Text.ToString();

                        currentAnswer.Validated = !string.IsNullOrEmpty(currentAnswer.Comments);
                    }
                    InvokeValidationChangedEvent();
                };
                holder.answerLayout.AddView(v);
            }
        }

        /// <summary>
        /// Hours and minutes question: for each option, an hour box and a minute box, plus an AM/PM
        /// button in the 12-hour layout. ReportManager.TryInputToTime turns the boxes into the
        /// stored comment, and TryTimeToInput turns a stored comment back into box values.
        /// </summary>
        public void CreateHourMinGroup(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            int i = 1;
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                // 24-hour input is used only for the UK locale when the configured date format is
                // empty or "UK"; every other case gets the AM/PM layout.
                bool format24 = StaticHelper.Locale == ELocale.UK && (string.IsNullOrEmpty(AuditorConfiguration.Get.DateFormat) || AuditorConfiguration.Get.DateFormat == "UK");
                View v = inflater.Inflate(format24 ? Resource.Layout.AuditTimeTwentyFour : Resource.Layout.AuditTimeAMPM, null);
                Button amPmToggle = v.FindViewById<Button>(Resource.Id.amPmSpinner);
                EditText hourInput = v.FindViewById<EditText>(Resource.Id.hour);
                hourInput.ContentDescription = $"q{questionData.QuestionNumber}a{i}hour";
                hourInput.NextFocusDownId = Resource.Id.timeSecondEditText;
                EditText minuteInput = v.FindViewById<EditText>(Resource.Id.minutes);
                minuteInput.ContentDescription = $"q{questionData.QuestionNumber}a{i}minute";
                minuteInput.ImeOptions = ImeAction.Done;
                // The 24-hour layout may have no AM/PM button, so the handler is attached only
                // when one is found. Each tap switches between AM and PM and rebuilds the comment
                // from the boxes.
                if (amPmToggle != null)
                {
                    amPmToggle.Click += (object sender, EventArgs e) =>
                    {
                        RemoveErrorMessageAndState(questionData, holder);
                        amPmToggle.Text = amPmToggle.Text == "AM" ? "PM" : "AM";
                        ReportManager.TryInputToTime(hourInput.Text, minuteInput.Text, amPmToggle.Text, format24, out string comment);
                        currentAnswer.Comments = comment;
                    };
                }
                // The boxes are filled from a stored comment only when it converts. This happens
                // before the text handlers are attached, so it does not count as an edit.
                if (currentAnswer != null && ReportManager.TryTimeToInput(currentAnswer.Comments, format24, out string time, out string minutes, out string amPm))
                {
                    hourInput.Text = time;
                    minuteInput.Text = minutes;
                    if (!format24)
                    {
                        amPmToggle.Text = amPm;
                    }
                }
                // Shared by both boxes. On first input it creates a valid answer from the first
                // option; it then rebuilds the comment from both boxes and the AM/PM text, which
                // is null when there is no button, and raises the count.
                Action inputChange = () =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    if (currentAnswer == null)
                    {
                        AnswerObject correctAnswer = questionData.Answers.First().Value;
                        currentAnswer = new AnswerRequest()
                        {
                            AnswerBankHisId = new List<int>(),
                            ProfileDetailHistoryId = correctAnswer.ProfileDetailHistoryId,
                            QcatHisId = correctAnswer.QcathisId,
                            Validated = true
                        };
                        currentAnswer.AnswerBankHisId.Add(correctAnswer.AnswerBankHisId);
                        Answers.Answers.Add(currentAnswer);
                        InvokeValidationChangedEvent();
                    }

                    ReportManager.TryInputToTime(hourInput.Text, minuteInput.Text, amPmToggle?.Text, format24, out string comment);
                    currentAnswer.Comments = comment;
                    InvokeValidationChangedEvent();
                };
                hourInput.TextChanged += (sender, e) =>
                {
                    inputChange.Invoke();
                };

                minuteInput.TextChanged += (sender, e) =>
                {
                    inputChange.Invoke();
                };

                holder.answerLayout.AddView(v);
            }
        }

        /// <summary>
        /// Auto fill question: a comment group per option whose edit text is not focusable and
        /// instead opens an AutocompleteFragment dialog. The answer is created as in CreateTextBox
        /// and is valid at once only when MinValidation is 0.
        /// </summary>
        public void CreateAutocomplete(QuestionObject questionData, ChildHolder holder)
        {
            AnswerRequest currentAnswer = Answers.Answers.Find(x => x.ProfileDetailHistoryId == questionData.ProfileDetailHistoryId);
            foreach (KeyValuePair<string, AnswerObject> answer in questionData.Answers)
            {
                CommentTextGroup autocompleteGroup = new CommentTextGroup(context, questionData.ProfileDetailHistoryId, isAudit, userID, jobID, questionData.QuestionNumber);
                autocompleteGroup.editText.ContentDescription = $"q{questionData.QuestionNumber}textBox";
                if (currentAnswer == null)
                {
                    currentAnswer = new AnswerRequest()
                    {
                        AnswerBankHisId = new List<int> { answer.Value.AnswerBankHisId },
                        ProfileDetailHistoryId = answer.Value.ProfileDetailHistoryId,
                        QcatHisId = answer.Value.QcathisId,
                        Comments = ""
                    };
                    if (answer.Value.MinValidation == 0)
                    {
                        currentAnswer.Validated = true;
                    }
                    InvokeValidationChangedEvent();
                    Answers.Answers.Add(currentAnswer);
                }
                autocompleteGroup.Enabled = true;
                autocompleteGroup.SetText(currentAnswer.Comments);
                autocompleteGroup.MinValue = answer.Value.MinValidation;
                autocompleteGroup.editText.Focusable = false;
                autocompleteGroup.editText.Clickable = true;
                autocompleteGroup.editText.Click += (sender, evt) =>
                {
                    var ft = supportFragmentManager.BeginTransaction();

                    // The dialog passes the chosen text back through this callback, which only
                    // writes it into the edit text; the text reaches the answer through the edit
                    // text alone.
                    var set = new Action<string>(async text =>
                    {
                        autocompleteGroup.editText.Text = text;
                    });

                    // The dialog receives this option and the box's current text, and the user can
                    // dismiss it.
                    AutocompleteFragment dialog = new AutocompleteFragment(context, answer.Value, set,autocompleteGroup.editText.Text) { Cancelable = true };
                    dialog.Show(ft, "Autocomplete");
                };
                autocompleteGroup.ValidationChanged += (bool isValid) =>
                {
                    currentAnswer.Validated = isValid;
                    InvokeValidationChangedEvent();
                };
                autocompleteGroup.commentTextChanged += (string obj) =>
                {
                    RemoveErrorMessageAndState(questionData, holder);
                    currentAnswer.Comments = obj;
                };

                autocompleteGroup.MinValue = answer.Value.MinValidation;
                autocompleteGroup.MaxValue = answer.Value.MaxValidation;

                holder.answerLayout.AddView(autocompleteGroup.parentView);
            }
        }
    }
}
