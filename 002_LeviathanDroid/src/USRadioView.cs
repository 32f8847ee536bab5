/*
 * A radio-button answer component whose answer is its own ComponentText. Any non-null stored
 * answer checks the button, whatever its value. This happens before the change handler is
 * attached, so restoring it is not reported. Checking reports the component text, and unchecking
 * deselects the component.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	public class USRadioView : USComponentView
	{
		RadioButton radioButton;

		public USRadioView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
		{
			var inflator = LayoutInflater.FromContext(context);
			radioButton = (RadioButton)inflator.Inflate(Resource.Layout.component_radio, null);

			answerLayout.AddView(radioButton);

			if (previousAnswer != null)
				Select();

			SetText(componentData.ComponentText);

			radioButton.CheckedChange += (sender, e) =>
			{
				if (e.IsChecked)
				{
					OnSelected();
					OnInputChanged(componentData.ComponentText);
				}
				else
				{
					OnDeselected();			
				}
			};
		}

		public override void SetText(string text)
		{
			base.SetText(text);
			radioButton.Text = text;
		}

		public override void Select()
		{
			base.Select();
			radioButton.Checked = true;
		}

		/// <summary>
		/// Unchecking fires CheckedChange, which calls OnDeselected.
		/// </summary>
		public override void DeSelect()
		{
			base.DeSelect();
			radioButton.Checked = false;
		}
	}
}
