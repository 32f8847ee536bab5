using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
	/// <summary>
	/// An hour and a minute input (the component_hour_min layout), followed by an AM/PM button
	/// that a tap toggles. The button exists only for the 12-hour clock; the 24-hour clock is
	/// used with the same rule as FileExpensesActivity (UK with the UK or no date format).
	/// </summary>
	public class HourAndMinutesLayout : LinearLayout
	{
		public EditText hourInput;
		public EditText minuteInput;
		public Button amPmSelector;

		public HourAndMinutesLayout(Context context) : this(context, null)
		{
		}

		public HourAndMinutesLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LayoutInflater.From(context).Inflate(Resource.Layout.component_hour_min, this);
			hourInput = FindViewById<EditText>(Resource.Id.hourInput);
			minuteInput = FindViewById<EditText>(Resource.Id.minuteInput);

			if (!(StaticHelper.Locale == ELocale.UK && (string.IsNullOrEmpty(AuditorConfiguration.Get.DateFormat) || AuditorConfiguration.Get.DateFormat == "UK")))
			{
				amPmSelector = new Button(context) { Text = "AM" };
				amPmSelector.Click += (sender, e) => amPmSelector.Text = amPmSelector.Text == "AM" ? "PM" : "AM";
				AddView(amPmSelector);
			}
		}

		/// <summary>
		/// "H:M" as typed, e.g. "9:5"; empty while either input is empty.
		/// </summary>
		public string Time
		{
			get
			{
				if (string.IsNullOrEmpty(hourInput.Text) || string.IsNullOrEmpty(minuteInput.Text))
					return "";
				return hourInput.Text + ":" + minuteInput.Text;
			}
		}

		/// <summary>
		/// Takes a 24-hour hour; the 12-hour clock shows it as 1-12 with AM or PM.
		/// </summary>
		public void SetTime(int hour, string minutes)
		{
			hourInput.Text = hour.From24HourWithLocale(amPmSelector == null).ToString();
			minuteInput.Text = minutes;
			if (amPmSelector != null)
				amPmSelector.Text = hour >= 12 ? "PM" : "AM";
		}
	}
}
