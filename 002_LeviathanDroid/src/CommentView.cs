/*
 * A text-entry control that counts characters against a minimum and an optional maximum length and
 * shows whether the minimum is met. Typing, or any SetText call, fires the edit text's TextChanged
 * handler, which updates the count through UpdateCharEnteredText and passes the text out through
 * commentTextChanged. UpdateCharEnteredText sets IsValid, which raises ValidationChanged only when
 * validity flips; the MinValue and MaxValue setters also raise it. A handler attached in the
 * constructor redraws the min/max indicators and status chip whenever ValidationChanged is raised.
 * An optional popup menu fills the field with preset messages.
 */
using System;
using Android.Widget;
using Android.Util;
using Android.Content;
using Android.Views;
using Leviathan.Core.BL.Managers;
using System.Linq;
using Android.Graphics;
using Android.Text;

namespace Leviathan.Droid
{
	public class CommentView: LinearLayout
	{
        int _minValue;
        int _maxValue;
        bool _isValid;
        bool _enabled;
        bool _isInvalidMinLegth;

        /// <summary>
        /// Raises ValidationChanged with the current validity before recounting, so the indicators
        /// are redrawn even when validity stays the same. UpdateCharEnteredText then raises it
        /// again only if the new minimum flips validity.
        /// </summary>
        public int MinValue
        {
            set
            {
                _minValue = value;
                minIndicator.Text = value.ToString();
                ValidationChanged?.Invoke(_isValid);
                UpdateCharEnteredText();
            }
            get=>_minValue;
        }

        /// <summary>
        /// The input filter is rebuilt only when the value changes. ValidationChanged is raised
        /// either way so the max indicator's visibility is refreshed.
        /// </summary>
        public int MaxValue
        {
            set
            {
                maxIndicator.Text = value.ToString();
                if (_maxValue != value)
                {
                    _maxValue = value;
                    SetMaxFilterToEditText();
                }
                ValidationChanged?.Invoke(_isValid);
            }
            get=>_maxValue;
        }

        /// <summary>
        /// Applies the same flag to both the mic icon and the edit text.
        /// </summary>
        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;

                if (_enabled)
                    micImage.Enabled = editText.Enabled = true;
                else
                    micImage.Enabled = editText.Enabled = false;
            }
        }

        /// <summary>
        /// The red tint is applied only when the flag is set and the current text is also below the
        /// minimum; every other case clears the tint. The message is rebuilt from MinValue and the
        /// current character count, for example MinValue 10 with 4 characters typed.
        /// </summary>
        public bool IsInvalidMinLength
        {
            get => _isInvalidMinLegth;
            set
            {
                _isInvalidMinLegth = value;
                invalidMinLengthText.Visibility = _isInvalidMinLegth ? ViewStates.Visible: ViewStates.Gone;

                if (value && IsValid == false)
                {
                    editText.Background.SetColorFilter(Resources.GetColor(Resource.Color.red), PorterDuff.Mode.SrcIn);
                }
                else
                {
                    editText.Background.SetColorFilter(null);
                }

                if (value)
                {
                    invalidMinLengthText.Text = StringManager.Invalid_Min_Length_Message(MinValue,editText.Text.Count());
                }
            }
        }

        /// <summary>
        /// ValidationChanged is raised only on a real change, so typing more characters after the
        /// minimum is reached does not raise it again.
        /// </summary>
        public bool IsValid
        {
            set
            {
                if(value != _isValid)
                {
                    _isValid = value;
                    ValidationChanged?.Invoke(_isValid);
                }
            }
            get => _isValid;
        }

        TextView invalidMinLengthText;
        EditText editText;
        string hintText;
        LinearLayout minIndicatorParent;
        TextView  minIndicator;
        LinearLayout maxIndicatorParent;
        TextView maxIndicator;
        TextView statusText;
        ImageView micImage;

        public event Action<bool> ValidationChanged;
        public event Action<string> commentTextChanged;
        public event Action micButtonClicked;

        /// <summary>
        /// Inflates the layout into this view and looks up the child widgets by id, so every
        /// handler below depends on those ids being present in the layout.
        /// </summary>
        public CommentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.component_comment, this);
            invalidMinLengthText = FindViewById<TextView>(Resource.Id.invalid_min_length_text);
            editText = FindViewById<EditText>(Resource.Id.textField1);
            minIndicatorParent = FindViewById<LinearLayout>(Resource.Id.min_indicator_parent);
            minIndicator = FindViewById<TextView>(Resource.Id.minimum);
            maxIndicatorParent = FindViewById<LinearLayout>(Resource.Id.max_indicator_parent);
            maxIndicator = FindViewById<TextView>(Resource.Id.maximum);
            statusText = FindViewById<TextView>(Resource.Id.statusText);
            micImage = FindViewById<ImageView>(Resource.Id.mic_Icon);

            micImage.Click += delegate
            {
                micButtonClicked?.Invoke();
            };

            micImage.Visibility = ViewStates.Visible;

            // The stored hint is put back when the field is emptied and removed while it has text.
            // The count and validity are updated before the text is passed to subscribers.
            editText.TextChanged += (sender, e) =>
            {
                if (string.IsNullOrEmpty(e.Text.ToString()))
                    editText.Hint = hintText;
                else
                    editText.Hint = "";

                UpdateCharEnteredText();

                commentTextChanged?.Invoke(e.Text.ToString());
            };

            // Indicators start hidden until a MinValue or MaxValue setter raises
            // ValidationChanged.
            minIndicatorParent.Visibility = ViewStates.Gone;
            maxIndicatorParent.Visibility = ViewStates.Gone;
            statusText.Visibility = ViewStates.Invisible;

            // Attached here, before any outside code can subscribe, so this handler runs first
            // whenever validity is raised. When both limits are 0 all indicators are hidden.
            // Otherwise only non-zero limits are shown. A valid result clears a red tint, but an
            // invalid one never adds it; only IsInvalidMinLength does that. When the minimum
            // indicator is shown, the chip's selected state mirrors validity. Without a minimum
            // the chip is grey.
            ValidationChanged += NewValidation =>
            {
                if (MinValue == 0 && MaxValue == 0)
                {
                    minIndicatorParent.Visibility = ViewStates.Gone;
                    maxIndicatorParent.Visibility = ViewStates.Gone;
                    statusText.Visibility = ViewStates.Invisible;
                }
                else
                {
                    minIndicatorParent.Visibility = MinValue != 0 ? ViewStates.Visible : ViewStates.Gone;
                    maxIndicatorParent.Visibility = MaxValue != 0 ? ViewStates.Visible : ViewStates.Gone;
                    statusText.Visibility = ViewStates.Visible;

                    if (NewValidation)
                    {
                        editText.Background.SetColorFilter(null);
                    }

                    if (minIndicatorParent.Visibility == ViewStates.Visible)
                    {
                        statusText.SetBackgroundResource(Resource.Drawable.Chip);
                        statusText.Selected = NewValidation;
                    }
                    else
                    {
                        statusText.SetBackgroundResource(Resource.Drawable.ChipGrey);
                    }
                }   

            };
        }

        /// <summary>
        /// Shows the question icon and connects it to the preset-message popup.
        /// </summary>
        public void EnableEmpName()
        {
            var question_image = FindViewById<ImageView>(Resource.Id.question_image);
			question_image.Visibility = ViewStates.Visible;
            question_image.Click += OnEmpNameButtonClicked;
        }

		/// <summary>
		/// The icon stays selected while the popup is open and is cleared when the popup closes.
		/// Choosing an item replaces the whole text through SetText, which fires TextChanged, so
		/// the count, validity and commentTextChanged follow as if the user had typed.
		/// </summary>
		public void OnEmpNameButtonClicked(object sender, EventArgs e)
		{
			ImageView photoImage = sender as ImageView;
            photoImage.Selected = true;
			PopupMenu popup = new PopupMenu(this.Context, photoImage);
			popup.Inflate(Resource.Menu.nut_id_issue_options);

			popup.MenuItemClick += async (menuSender, menuArgs) =>
			{

				if (menuArgs.Item.ItemId == Resource.Id.id_angle_error)
				{
					SetText(StringManager.ID_Angle_Error);
				}
				else if (menuArgs.Item.ItemId == Resource.Id.id_covered)
				{
					SetText(StringManager.ID_Covered_Error);
				}
				else if (menuArgs.Item.ItemId == Resource.Id.id_illegible)
				{
					SetText(StringManager.ID_Illegible_Error);
				}
				else if (menuArgs.Item.ItemId == Resource.Id.no_id)
				{
					SetText(StringManager.No_ID_Error);
				}
			};


			popup.DismissEvent += (dismissSender, dismissArgs) =>
			{
                photoImage.Selected = false;
			};

			popup.Show();
		}

		public void SetHint(string hint)
        {
            hintText = hint;
            editText.Hint = hint;
        }

        /// <summary>
        /// A null value is treated as empty text. When the min-length warning is showing, its
        /// message is rebuilt with the new character count.
        /// </summary>
        public void SetText(string text)
        {
            if (text == null)
                text = "";

            if (editText != null)
            {
                editText.Text = text;

                if (invalidMinLengthText.Visibility == ViewStates.Visible)
                {
                    invalidMinLengthText.Text = StringManager.Invalid_Min_Length_Message(MinValue, editText.Text.Count());
                }
            }
        }

        /// <summary>
        /// Valid once the length reaches MinValue. With MinValue 10, 7 characters leave charRemain
        /// at 3 (invalid) and 10 characters leave 0 (valid). A MinValue of 0 is valid even for
        /// empty text. The status chip shows the raw length, not the remaining count.
        /// </summary>
        public void UpdateCharEnteredText()
        {
            var charRemain = MinValue - editText.Text.Count();
            statusText.Text = editText.Text.Count().ToString();

            if(charRemain <= 0)
            {
                IsValid = true;
            }
            else
            {
                IsValid = false;
            }

        }

        public string GetText()
        {
            return editText.Text;
        }

        /// <summary>
        /// SetFilters replaces the whole filter list. A maximum of 0 or less removes every filter.
        /// Otherwise a single length filter caps input at MaxValue characters.
        /// </summary>
        public void SetMaxFilterToEditText()
        {
            if (MaxValue <= 0)
            {
                editText.SetFilters(new IInputFilter[0]);
                return;
            }

            InputFilterLengthFilter filter = new InputFilterLengthFilter(MaxValue);
            editText.SetFilters(new IInputFilter[] { filter });
        }
    }

}
