/*
 * Three time-entry answer components that follow the same pattern: minutes and seconds, hours and
 * minutes, and hours, minutes and seconds with an AM/PM toggle. Each one inflates its own layout,
 * restores a stored answer by splitting it with a USReportManager "To Input" helper before
 * attaching handlers, and sends every field change to its own OnTimeInputChanged. That method
 * rebuilds the value with the matching "Input To" helper: it reports the value and selects the
 * component on success, and deselects it otherwise. Each DeSelect clears the text fields, which
 * fires the change handlers again.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class USMinSecView : USComponentView
    {
        EditText minuteInput;
        EditText secondInput;

        public USMinSecView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {

            View minSecLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_min_sec, null);

            minuteInput = minSecLayout.FindViewById<EditText>(Resource.Id.minuteInput);
            secondInput = minSecLayout.FindViewById<EditText>(Resource.Id.secInput);

            answerLayout.AddView(minSecLayout);

            // The fields are filled only when TryMinSecToInput accepts the stored value, so an
            // unparseable answer leaves them empty.
            if (previousAnswer != null && USReportManager.TryMinSecToInput(previousAnswer.Value,out string minute,out string seconds))
            {
                minuteInput.Text = minute;
                secondInput.Text = seconds;

            }

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = ViewStates.Visible;
            
            minuteInput.TextChanged += OnTimeInputChanged;
            secondInput.TextChanged += OnTimeInputChanged;

            InputViews.Add(minuteInput);
            InputViews.Add(secondInput);
        }

        /// <summary>
        /// Both fields are read on every change, so a change to either one rechecks the pair as a
        /// whole.
        /// </summary>
        public void OnTimeInputChanged(object sender, EventArgs e)
        {
            var min = minuteInput.Text;
            var sec = secondInput.Text;

            // The out variable named date holds the combined minute/second string that is passed
            // to OnInputChanged.
            if (USReportManager.TryInputToMinSec(min,sec,out string date))
            {
                OnSelected();
                OnInputChanged(date);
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

        /// <summary>
        /// Clearing the fields fires OnTimeInputChanged for each one.
        /// </summary>
        public override void DeSelect()
        {
            base.DeSelect();

            minuteInput.Text = "";
            secondInput.Text = "";
        }
    }


    /// <summary>
    /// Hours-and-minutes variant. Unlike the minutes/seconds view, it hides the component hint
    /// text.
    /// </summary>
    public class USHourMinView : USComponentView
    {
        EditText hourInput;
        EditText minuteInput;
        

        public USHourMinView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {

            View hourMinLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_hour_min, null);

            hourInput = hourMinLayout.FindViewById<EditText>(Resource.Id.hourInput);
            minuteInput = hourMinLayout.FindViewById<EditText>(Resource.Id.minuteInput);

            answerLayout.AddView(hourMinLayout);

            if (previousAnswer != null && USReportManager.TryHourMinToInput(previousAnswer.Value, out string hour, out string minute))
            {
                hourInput.Text = hour;
                minuteInput.Text = minute;
            }

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = ViewStates.Visible;
            componentHintText.Visibility = ViewStates.Gone;

            hourInput.TextChanged += OnTimeInputChanged;
            minuteInput.TextChanged += OnTimeInputChanged;

            InputViews.Add(hourInput);
            InputViews.Add(minuteInput);
        }

        /// <summary>
        /// Reads both fields and reports the combined value from TryInputToHourMin, or deselects
        /// when that fails.
        /// </summary>
        public void OnTimeInputChanged(object sender, EventArgs e)
        {
            var hour = hourInput.Text;
            var min = minuteInput.Text;
            if (USReportManager.TryInputToHourMin(hour, min, out string date))
            {
                OnSelected();
                OnInputChanged(date);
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

        /// <summary>
        /// Each field clear fires OnTimeInputChanged.
        /// </summary>
        public override void DeSelect()
        {
            base.DeSelect();

            hourInput.Text = "";
            minuteInput.Text = "";
        }
    }



    /// <summary>
    /// Full-time variant in which the AM/PM choice is held only as the toggle button's text.
    /// </summary>
    public class USPreciseTimeView : USComponentView
    {
        EditText hourInput;
        EditText minuteInput;
        EditText secondInput;
        Button amPmToggle;


        public USPreciseTimeView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {

            View preciseTimeLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_precise_time, null);

            preciseTimeLayout.FindViewById<TextView>(Resource.Id.date_top_hint).Text = StringManager.Time;

            amPmToggle = preciseTimeLayout.FindViewById<Button>(Resource.Id.amPmToggle);
            hourInput = preciseTimeLayout.FindViewById<EditText>(Resource.Id.hourInput);
            minuteInput = preciseTimeLayout.FindViewById<EditText>(Resource.Id.minuteInput);
            secondInput = preciseTimeLayout.FindViewById<EditText>(Resource.Id.secInput);

            minuteInput.Hint = StringManager.Minutes_Abbr;
            secondInput.Hint = StringManager.Seconds_Abbr;

            answerLayout.AddView(preciseTimeLayout);

            // The restored AM/PM text is written straight onto the toggle, and that text is later
            // passed back into TryInputToPreciseTime.
            if (previousAnswer != null && USReportManager.TryPreciseTimeToInput(previousAnswer.Value, out string hour, out string minute, out string seconds, out string amPm))
            {
                amPmToggle.Text = amPm;
                hourInput.Text = hour;
                minuteInput.Text = minute;
                secondInput.Text = seconds;
            }

            // "AM" becomes "PM", and any other text, "PM" included, becomes "AM". Validation then
            // reruns at once because changing the button text does not fire an edit-text
            // TextChanged. Passing null arguments works because OnTimeInputChanged ignores its
            // sender and args.
            amPmToggle.Click += (sender,e) =>
            {
                amPmToggle.Text = amPmToggle.Text == "AM" ? "PM" : "AM";
                OnTimeInputChanged(null, null);
            };

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = ViewStates.Visible;

            hourInput.TextChanged += OnTimeInputChanged;
            minuteInput.TextChanged += OnTimeInputChanged;
            secondInput.TextChanged += OnTimeInputChanged;

            // The AM/PM toggle is not added to InputViews.
            InputViews.Add(hourInput);
            InputViews.Add(minuteInput);
            InputViews.Add(secondInput);
        }

        /// <summary>
        /// All three fields and the toggle text are read on every change, so a toggle click alone
        /// can turn a failing combination into a reported answer.
        /// </summary>
        public void OnTimeInputChanged(object sender, EventArgs e)
        {
            var hour = hourInput.Text;
            var min = minuteInput.Text;
            var sec = secondInput.Text;
            if (USReportManager.TryInputToPreciseTime(hour, min,sec, amPmToggle.Text, out string date))
            {
                OnSelected();
                OnInputChanged(date);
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

        /// <summary>
        /// Only the text fields are cleared; the toggle keeps its current AM or PM text.
        /// </summary>
        public override void DeSelect()
        {
            base.DeSelect();

            hourInput.Text = "";
            minuteInput.Text = "";
            secondInput.Text = "";

        }
    }
    
}
