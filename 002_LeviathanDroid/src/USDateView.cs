/*
 * A date answer component with separate day, month and year fields. A stored answer is split into
 * the three fields by USReportManager.TryDateToInput before any handler is attached, so restoring
 * it is not reported. After that, every change to any field runs OnDateInputChanged. That method
 * asks USReportManager.TryInputToDate to combine the three texts: on success the combined string
 * is reported as the answer, and on failure the component is deselected.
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
	public class USDateView : USComponentView
	{
		EditText dayInput;
		EditText monthInput;
        EditText yearInput;

        public USDateView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
		{
			View dateLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_date, null);

            dateLayout.FindViewById<TextView>(Resource.Id.date_top_hint).Text = StringManager.Date;

            dayInput = dateLayout.FindViewById<EditText>(Resource.Id.dayInput);
            monthInput = dateLayout.FindViewById<EditText>(Resource.Id.monthInput);
            yearInput = dateLayout.FindViewById<EditText>(Resource.Id.yearInput);

			answerLayout.AddView(dateLayout);

            if(previousAnswer != null && USReportManager.TryDateToInput(previousAnswer.Value, out string day, out string month, out string year))
            {
                dayInput.Text = day;
                monthInput.Text = month;
                yearInput.Text = year;
            }

            componentTitleText.Text = componentData.ComponentText;
			componentTitleText.Visibility = ViewStates.Visible;
            componentHintText.Text = StringManager.Date_Format_Hint;
            componentHintText.Visibility = ViewStates.Visible;

            dayInput.TextChanged += OnDateInputChanged;
            monthInput.TextChanged += OnDateInputChanged;
            yearInput.TextChanged += OnDateInputChanged;

            // Fields are added to InputViews in month, day, year order, not the order in which
            // they were looked up.
            InputViews.Add(monthInput);
            InputViews.Add(dayInput);
            InputViews.Add(yearInput);
        }

        /// <summary>
        /// Runs on every keystroke in any of the three fields, so partly entered dates go through
        /// the failure branch until all three parts are accepted.
        /// </summary>
        public void OnDateInputChanged(object sender, EventArgs e)
        {
            var day = dayInput.Text;
            var month = monthInput.Text;
            var year = yearInput.Text;

            if(USReportManager.TryInputToDate(day, month, year, out string date))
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
		/// Each field clear fires TextChanged, so OnDateInputChanged runs three times while the
		/// fields empty.
		/// </summary>
		public override void DeSelect()
		{
			base.DeSelect();
            dayInput.Text = "";
            monthInput.Text = "";
            yearInput.Text = "";
        }
	}
}
