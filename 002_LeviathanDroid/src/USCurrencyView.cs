/*
 * A currency answer component built on a single edit text. A stored value is parsed in en-US
 * culture and shown with two decimals, for example 1234.5 becomes "1,234.50". This is done before
 * the change handler is attached, so restoring it is not reported. After that, each edit marks the
 * component selected and passes on the raw text, or null when the box is empty.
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
    public class USCurrencyView : USComponentView
    {
        EditText currencyBox;

        public USCurrencyView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {

            View currencyLayout = LayoutInflater.FromContext(context).Inflate(Resource.Layout.component_currency, null);
            currencyBox = currencyLayout.FindViewById<EditText>(Resource.Id.textField1);

            answerLayout.AddView(currencyLayout);

            if (previousAnswer != null && decimal.TryParse(previousAnswer.Value, System.Globalization.NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out decimal value))
            {
                currencyBox.Text = value.ToString("N2", CultureInfo.GetCultureInfo("en-US"));
            }

            currencyBox.TextChanged += (sender, e) =>
            {
                // Typed text is passed on unchanged, without being parsed or reformatted.
                if (string.IsNullOrEmpty(e.Text.ToString()))
                {
                    OnSelected();
                    OnInputChanged(null);
                }
                else
                {
                    OnSelected();
                    OnInputChanged(e.Text.ToString());
                }
            };

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = ViewStates.Visible;
            componentHintText.Text = "";
            componentHintText.Visibility = ViewStates.Gone;

            currencyBox.Hint = "";

            InputViews.Add(currencyBox);
        }

        public override void SetText(string text)
        {
            base.SetText(text);
            currencyBox.Text = text;
        }

        public override void Select()
        {
            base.Select();
        }

        /// <summary>
        /// Clearing the box fires TextChanged, whose handler reports a null input and still calls
        /// OnSelected.
        /// </summary>
        public override void DeSelect()
        {
            base.DeSelect();
            currencyBox.Text = "";
        }

    }
}
