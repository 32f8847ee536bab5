/*
 * A checkbox answer component that reports "1" when checked and "0" when unchecked. A stored
 * answer of exactly "1" re-checks the box before the change handler is attached, so restoring it
 * does not report an input. OnSelected runs on both checking and unchecking, so clearing the box
 * still marks the component as answered with "0".
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	public class USCheckView : USComponentView
	{
		CheckBox checkBox;

		public USCheckView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
		{
			var inflator = LayoutInflater.FromContext(context);
			checkBox = (CheckBox)inflator.Inflate(Resource.Layout.component_checkbox, null);

			answerLayout.AddView(checkBox);
			SetText(componentData.ComponentText);

			if(previousAnswer != null && previousAnswer.Value != null && previousAnswer.Value == "1")
			{
				Select();
			}

			checkBox.CheckedChange += (sender, e) =>
			{
				OnSelected();

				if (e.IsChecked)
				{
					OnInputChanged("1");
				}
				else
				{
					OnInputChanged("0");
				}
			};
		}

		public override void SetText(string text)
		{
			base.SetText(text);
			checkBox.Text = text;
		}

		public override void Select()
		{
			base.Select();
			checkBox.Checked = true;
		}

		/// <summary>
		/// Unchecking here fires CheckedChange, which reports "0" through OnInputChanged.
		/// </summary>
		public override void DeSelect()
		{
			base.DeSelect();
			checkBox.Checked = false;
		}
	}
}
