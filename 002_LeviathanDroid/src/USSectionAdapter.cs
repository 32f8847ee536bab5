/*
 * Feeds the visible questions of one report section into a ListView. A USReportManager built from
 * the section supplies the visible question IDs, the count and each question's data. Each row is a
 * USQuestionView that is reused when possible. Mic clicks start SpeechToTextActivity for a result
 * on the hosting activity, and receipt image clicks are re-raised through this adapter's own
 * event. A touch scroll hides the soft keyboard and clears focus. ChangeData swaps the section,
 * refreshes the list and scrolls back to the top.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class USSectionAdapter : BaseAdapter<int>
    {
        Activity context;
        LayoutInflater inflater;
      
        /// <summary>
        /// The manager built from the section decides which questions are visible, and every row
        /// view receives it as well.
        /// </summary>
        public USReportManager reportManager;

        ListView listView;
        string userID, securityKey, jobID;

        public event Action<string> ReceiptImageButtonClicked;

        public USSectionAdapter(Activity context, USSection reportData, ListView listView, 
                                string userID, string securityKey, string jobID)
        {
            this.context = context;
            this.userID = userID;
            this.securityKey = securityKey;
            this.jobID = jobID;

            inflater = LayoutInflater.FromContext(context);

            this.reportManager = new USReportManager(reportData);
            this.listView = listView;

            // Hide keyboard on scroll
            listView.ScrollStateChanged += (sender, e) =>
            {
                // Only finger-driven scrolling hides the keyboard; flings and idle states are
                // ignored.
                if (e.ScrollState == ScrollState.TouchScroll)
                {
                    View currentFocus = context.CurrentFocus;
                    if (currentFocus != null)
                    {
                        // The keyboard is hidden using the window's focused view token, and the
                        // captured focused view is then cleared.
                        context.GetSystemService(Android.Content.Context.InputMethodService).JavaCast<Android.Views.InputMethods.InputMethodManager>().HideSoftInputFromWindow(context.Window.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                        currentFocus.ClearFocus();
                    }
                }
            };
        }

        public void ScrollToPosition(int questionIndex)
        {
            // Jumps directly to the row without animation, unlike the smooth scroll used in
            // ChangeData.
            listView.SetSelection(questionIndex);
        }

        public void SaveChanges()
        {
        }

        public void ChangeData(USSection newObj)
        {
            reportManager.ChangeData(newObj);
            NotifyDataSetChanged();
            // After new data is loaded, the list scrolls back to the first question.
            listView.SmoothScrollToPosition(0);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int this[int index]
        {
            get
            {
                // Returns the question ID at a visible position, not a row index.
                return reportManager.VisibleQuestionIDs[index];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            USQuestionView view = null;
            var data = reportManager.GetQuestionDataByIndex(position);

            if (convertView != null)
            {
                // A convertView of another type gives null here, and a new view is created below.
                view = convertView as USQuestionView;
            }

            if (view == null)
            {
                // Handlers are attached only when a view is created, so a recycled view keeps its
                // existing subscriptions and none are added twice.
                view = new USQuestionView(context, null, reportManager);

                view.MicButtonClicked += (USComponent obj) =>
                {
                    Intent intent = new Intent(context, typeof(SpeechToTextActivity));
                    // The component ID and type go to the speech activity, whose result returns to
                    // the hosting activity under CODE_SPEECH_TO_TEXT_ACTIVITY.
                    intent.PutExtra(SpeechToTextActivity.KEY_EXTRA_INT, obj.ComponentId);
                    intent.PutExtra(SpeechToTextActivity.KEY_EXTRA_STRING, obj.ComponentType); 
                    context.StartActivityForResult(intent, StaticHelper.CODE_SPEECH_TO_TEXT_ACTIVITY);
                };

                view.ReceiptImageButtonClicked += (string url) =>
                {
                    // With no subscriber, receipt clicks are ignored.
                    if (ReceiptImageButtonClicked != null)
                    {
                        ReceiptImageButtonClicked.Invoke(url);
                    }
                };
            }
            // Data is rebound on every call because a recycled view still shows its previous
            // question.
            view.SetData(data);

            return view;
        }

        public override int Count
        {
            // Only visible questions count, so hidden questions never get a row.
            get { return reportManager.GetVisibleQuestionCount(); }
        }
    }
}
