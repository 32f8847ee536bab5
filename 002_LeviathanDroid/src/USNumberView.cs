/*
 * An integer answer component. A stored value is parsed with the invariant culture and shown
 * through int.ToString, so "0042" is shown as "42"; this happens before the handler is attached,
 * so restoring it is not reported. Later edits are reparsed as integers: a valid number is
 * reported in its normalized form, and empty or unparseable text deselects the component.
 */
using System.Globalization;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class USNumberView : USComponentView
	{
		RobotoEditText numberView;

		public USNumberView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
		{
			View NumberLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_number, null);
            numberView = (RobotoEditText)NumberLayout.FindViewById(Resource.Id.textField1);

            answerLayout.AddView(NumberLayout);

            if (previousAnswer != null && int.TryParse(previousAnswer.Value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out int value))
			{
				numberView.Text = value.ToString();
			}

			numberView.TextChanged += (sender, e) =>
			{
				if (string.IsNullOrEmpty(e.Text.ToString()))
				{
					OnDeselected();
				}
				else
				{
					// Uses the default integer parse. "007" is reported as "7", while text such as
					// "12a" or a value above int.MaxValue fails and deselects the component.
					if (int.TryParse(e.Text.ToString(), out int number))
					{
						OnSelected();
						OnInputChanged(number.ToString());
					}
					else
					{
						OnDeselected();
                    }
				}
			};

			componentTitleText.Text = componentData.ComponentText;
			componentTitleText.Visibility = ViewStates.Visible;
			componentHintText.Visibility = ViewStates.Gone;

			numberView.Hint = "";

			InputViews.Add(numberView);
		}

		public override void SetText(string text)
		{
			base.SetText(text);
            numberView.Text = text;
        }

		public override void Select()
		{
			base.Select();
        }

		/// <summary>
		/// Clearing the text fires TextChanged, whose empty-text branch deselects the component.
		/// </summary>
		public override void DeSelect()
		{
			base.DeSelect();
			numberView.Text = "";
		}
	}
}
