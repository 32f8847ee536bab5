/*
 * A free-text answer component that wraps a CommentView and copies the question's length limits
 * onto it. The limits are set before the stored answer is restored, and the min-length warning is
 * set after it, so the warning counts the restored text. Both outside subscriptions are added only
 * afterwards, so restoring does not report an input. After that, typing, popup choices and mic
 * clicks all select the component and report the current text.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class USTextView : USComponentView
	{
		CommentView textView;

		public USTextView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
		{
			var inflator = LayoutInflater.FromContext(context);
			textView = new CommentView(context, null);

			// Only the "EmpName" component type gets the preset-message popup.
			if (componentData.ComponentType == "EmpName")
				textView.EnableEmpName();

			// MaxValue is set first so the length filter is in place. The MinValue setter then
			// recounts the still-empty text and sets the initial validity.
			textView.MaxValue = componentData.MaxLength;
			textView.MinValue = componentData.MinLength;
			textView.SetHint("");

            if (previousAnswer != null)
				textView.SetText(previousAnswer.Value);

            textView.IsInvalidMinLength = questionData.IsInvalidMinLength;


            // The current text is reported before OnMicButtonClicked runs.
            textView.micButtonClicked += delegate
            {
                OnSelected();
                OnInputChanged(textView.GetText());
                OnMicButtonClicked();
            };
            
            textView.commentTextChanged += delegate(string obj)
            {
                OnSelected();
                OnInputChanged(obj);
            };

            answerLayout.AddView(textView);

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = ViewStates.Visible;
            componentHintText.Visibility = ViewStates.Gone;
        }

		public override void SetText(string text)
		{
			base.SetText(text);
			textView.SetText(text);
		}

		public override void Select()
		{
			base.Select();
		}

		/// <summary>
		/// Setting empty text fires CommentView's TextChanged, which raises commentTextChanged, so
		/// this still calls OnSelected and reports an empty string.
		/// </summary>
		public override void DeSelect()
		{
			base.DeSelect();
			textView.SetText("");
		}
	}
}
