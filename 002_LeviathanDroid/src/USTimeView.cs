/*
 * Edits a time answer through hour and minute text fields and an AM/PM toggle button. A previous
 * answer is split by USReportManager.TryTimeToInput before the text handlers are attached, so
 * restoring it does not report a change. Any edit or toggle runs OnTimeInputChanged. That method
 * combines the three parts with TryInputToTime and reports OnSelected plus the new value when it
 * succeeds, or OnDeselected when it fails.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Droid;

namespace Leviathan.Droid
{
    public class USTimeView : USComponentView
    {
        private EditText hourInput;
        private EditText minuteInput;
        private Button amPmToggle;

        public USTimeView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData)
        : base(context, attrs, componentData, previousAnswer, questionData)
        {
            var child_view = Android.Views.LayoutInflater.FromContext(context).Inflate(Resource.Layout.answer_time, null);
            amPmToggle = child_view.FindViewById<Button>(Resource.Id.btn_us_time_meridian);
            hourInput = child_view.FindViewById<EditText>(Resource.Id.etv_us_time_hour);
            minuteInput = child_view.FindViewById<EditText>(Resource.Id.etv_us_time_minute);
          
            answerLayout.AddView(child_view);

            if (previousAnswer != null)
            {
                string hour, minute, meridian;
                // If the stored value cannot be split, the fields keep their layout defaults.
                if (USReportManager.TryTimeToInput(previousAnswer.Value, out hour, out minute, out meridian))
                {
                    amPmToggle.Text = meridian;
                    hourInput.Text = hour;
                    minuteInput.Text = minute;
                }
            }

            amPmToggle.Click += (sender, e) =>
            {
                // Any label other than "AM" becomes "AM". For example, "PM" becomes "AM", and "AM"
                // becomes "PM".
                amPmToggle.Text = amPmToggle.Text == "AM" ? "PM" : "AM";
                // Changing the button's label raises no TextChanged event, so the answer is
                // re-evaluated here by hand.
                OnTimeInputChanged(null, null);
            };

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = Android.Views.ViewStates.Visible;

            hourInput.TextChanged += OnTimeInputChanged;
            minuteInput.TextChanged += OnTimeInputChanged;

            InputViews.Add(hourInput);
            InputViews.Add(minuteInput);
        }

        public void OnTimeInputChanged(object sender, System.EventArgs e)
        {
            var hour = hourInput.Text;
            var minute = minuteInput.Text;
            var meridian = amPmToggle.Text;

            string updatedAnswer;
            // All three parts go to the manager together, so a partly filled time, such as an hour
            // with no minute, is left for TryInputToTime to accept or reject.
            if (USReportManager.TryInputToTime(hour, minute, meridian, out updatedAnswer))
            {
                OnSelected();
                OnInputChanged(updatedAnswer);
            }
            else
            {
                OnDeselected();
            }
        }

        public override void SetText(string text)
        {
            base.SetText(text);
        }

        public override void Select()
        {
            base.Select();
        }

        public override void DeSelect()
        {
            base.DeSelect();
            // Clearing each field raises TextChanged, so OnTimeInputChanged runs again for the
            // emptied inputs.
            hourInput.Text = "";
            minuteInput.Text = "";
        }
    }
}
