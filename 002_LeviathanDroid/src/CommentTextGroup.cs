/*
 * Builds and drives one comment box from an inflated layout. It has an EditText with a length
 * counter and a status line, and an optional microphone button that opens speech-to-text. In audit
 * mode it also has a photo button whose popup menu starts camera, video or gallery capture through
 * MediaActivity. Every text change compares the length with MinValue and sets IsValid. A flip of
 * IsValid raises ValidationChanged, and the handler attached in the constructor shows or hides the
 * counter and the minimum-length message. The passed context must be an Activity, because results
 * of the launched activities go back to it.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang.Reflect;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
	public class CommentTextGroup
	{

        public enum InputType
        {
            CommentText,
            SingleLineInput,
            MultiLineInput,
        };

        private const int PHOTO_REQUEST_CODE = 3;

		/// <summary>
		/// Minimum character count for a valid comment; 0 means no minimum, and the counter and
		/// status line then stay hidden.
		/// </summary>
		private int _minValue;
		public int MinValue
		{
			get { return _minValue; }
			set
			{
				_minValue = value;

				// Raises ValidationChanged with the current flag so the views redraw for the new
				// minimum; UpdateCharLeftText then recomputes the flag and raises the event again
				// only if it flips.
				if (ValidationChanged != null)
				{
					ValidationChanged(_isValid);
				}

				UpdateCharLeftText();
			}
        }

		private int _maxValue;
        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                // Only a real change rebuilds the filter, so assigning 0 while the value is still
                // 0 leaves the EditText's filters as inflated.
                if (_maxValue != value)
                {
                    _maxValue = value;                    
                    SetMaxFilterToEditText();
                }
            }
        }

		private bool _enabled;
		/// <summary>
		/// Turns the microphone button and the text field on or off together; the photo button
		/// keeps its own enabled state.
		/// </summary>
		public bool Enabled
		{
			get { return _enabled; } 
			set
			{
				_enabled = value;

				// Enable mic text here

				if (_enabled)
				{
					micImage.Enabled = true;
					editText.Enabled = true;
				}
				else
				{
					micImage.Enabled = false;
					editText.Enabled = false;
				}
			}
		}

		public RelativeLayout parentView;
		public EditText editText;

		private TextView charLeftText;
		private TextView statusText;

		bool _isValid;

        ImageView photoImage;
        ImageView micImage;

        Context context;
        /// <summary>
        /// Together with userID and jobID, this id names the saved report image and is passed to
        /// the speech and media activities.
        /// </summary>
        int profileDetHisID;

        string userID;
        string jobID;

		public bool IsValid
		{
			get { return _isValid; }
			set
			{
				// Raises ValidationChanged only on a real flip, so repeated counts on the same
				// side of MinValue cause no redraw.
				if (value != _isValid)
				{
					_isValid = value;
					if (ValidationChanged != null)
					{
						ValidationChanged(_isValid);
					}
				}
			}
		}
		
		public event Action<bool> ValidationChanged;
		public event Action<string> commentTextChanged;

        /// <summary>
        /// Order matters: editText must be found before Enabled is set, because the Enabled setter
        /// touches it. The box starts disabled, so the caller must set Enabled to accept input.
        /// </summary>
        public CommentTextGroup(Context context, int profileDetHisID, bool isAudit, string userID, string jobID, int questionNumber, bool textToSpeechEnabled = true, string hintText = "Comments")
		{
            this.userID = userID;
            this.jobID = jobID;
            this.context = context;
            this.profileDetHisID = profileDetHisID;

			
            View view = null;
            view = LayoutInflater.From(context).Inflate(Resource.Layout.CommentTextView, null);

            parentView = (RelativeLayout)view;
            photoImage = view.FindViewById<ImageView>(Resource.Id.photoImage);
            micImage = view.FindViewById<ImageView>(Resource.Id.micImage);

            // The photo button starts selected when an image for this user, job and id is already
            // saved; the selected state later shows the delete item and blocks the gallery
            // shortcut.
            if (isAudit)
            {
                if (FileManager.CheckItemExists(LeviathanManager.GetSaveImageFileNameForReport(userID, jobID, profileDetHisID.ToString())))
                    photoImage.Selected = true;

                photoImage.Visibility = ViewStates.Visible;
                photoImage.Click += OnPhotoImageClicked;
            }
            else
                photoImage.Visibility = ViewStates.Gone;


            if (textToSpeechEnabled)
            {
                // The speech result is delivered to the host Activity under
                // CODE_SPEECH_TO_TEXT_ACTIVITY, not to this class.
                micImage.Click += delegate(object sender, EventArgs e)
                {
                    var intent = new Intent(context, typeof(SpeechToTextActivity));
                    intent.PutExtra(SpeechToTextActivity.KEY_EXTRA_INT, profileDetHisID);
                    (context as Activity).StartActivityForResult(intent, StaticHelper.CODE_SPEECH_TO_TEXT_ACTIVITY);
                };
                micImage.Visibility = ViewStates.Visible;
            }
            else
                micImage.Visibility = ViewStates.Gone;

            editText = view.FindViewById<EditText>(Resource.Id.editText);
			// Gives each box a distinct content description, for example q3comment for question 3.
			editText.ContentDescription = string.Format("q{0}comment", questionNumber);

			editText.Hint = hintText;
            charLeftText = view.FindViewById<TextView>(Resource.Id.charLeftText);
            statusText = view.FindViewById<TextView>(Resource.Id.statusText);
			Enabled = false;

			// Each edit refreshes the counter and validity, then hands the full new text to
			// commentTextChanged subscribers.
			editText.TextChanged += delegate(object sender, TextChangedEventArgs e) {
				
				UpdateCharLeftText();

				if (commentTextChanged != null)
				{
					commentTextChanged(e.Text.ToString());
				}
			};

			charLeftText.Visibility = ViewStates.Gone;
			statusText.Visibility = ViewStates.Invisible;

			// With MinValue 0 both views are hidden; when valid only the counter shows; when
			// invalid the counter and the minimum-length message both show.
			ValidationChanged += delegate(bool newValidation) {
				if (MinValue == 0)
				{
					charLeftText.Visibility = ViewStates.Gone;
					statusText.Visibility = ViewStates.Invisible;
					return;
				}

				if (newValidation)
				{
					charLeftText.Visibility = ViewStates.Visible;
					statusText.Visibility = ViewStates.Invisible;
				}
				else
				{
                    statusText.Text = StringManager.Min_Length_Message(MinValue);

					charLeftText.Visibility = ViewStates.Visible;
					statusText.Visibility = ViewStates.Visible;
				}
			};
		}

		public void SetHint(string hint)
		{
			editText.Hint = hint;
		}

        /// <summary>
        /// The button is disabled until the popup is dismissed, so repeated taps cannot open
        /// several menus. On the gallery-only path it is re-enabled straight away.
        /// </summary>
        public void OnPhotoImageClicked(object sender, EventArgs e)
        {
            photoImage.Enabled = false;

            // clear any file data
            App._file = null;

            // With no camera app and no saved photo there is nothing to choose between, so the
            // gallery opens directly and no menu is shown.
            if (!MediaActivity.IsThereAnAppToTakePictures(context) && !photoImage.Selected)
            {
                this.SelectFromGallery(profileDetHisID);
                photoImage.Enabled = true;
                return;
            }

            PopupMenu menu = new PopupMenu(context, photoImage);
            try
            {
                // Reaches the popup's internal mPopup helper by Java reflection and calls
                // setForceShowIcon(true) so icons appear; if any step throws, the error is only
                // logged and the menu shows without icons.
                Java.Lang.Reflect.Field[] fields = menu.Class.GetDeclaredFields();
                foreach (Java.Lang.Reflect.Field field in fields)
                {
                    if ("mPopup" == field.Name)
                    {
                        field.Accessible = true;
                        Java.Lang.Object menuPopupHelper = field.Get(menu);
                        Java.Lang.Class cls = Java.Lang.Class.ForName(menuPopupHelper.Class.Name);
                        Java.Lang.Reflect.Method setForceIcons = cls.GetMethod("setForceShowIcon", new Java.Lang.Class[] { Java.Lang.Boolean.Type });
                        setForceIcons.Invoke(menuPopupHelper, new Java.Lang.Object[] { true });
                        break;
                    }
                }
            }
            catch (Exception e2)
            {
                System.Console.WriteLine(e2.ToString());
            }

            menu.Inflate(Resource.Menu.photo_menu);

            //if we don't have a camera, disabled the 'take a photo' option
            menu.Menu.GetItem(0).SetVisible(MediaActivity.IsThereAnAppToTakePictures(context));
            // Video is offered only when AVEnabled is set and a camera app exists; the item at
            // index 2 is not touched here.
            menu.Menu.GetItem(1).SetVisible(AppConfiguration.Get.AVEnabled ? MediaActivity.IsThereAnAppToTakePictures(context): false);

            //If the existing photo is the invalid photo, don't display the delete option
            menu.Menu.GetItem(3).SetVisible(photoImage.Selected);

            // Item ids, not positions, choose the action; capture and gallery choices report back
            // to the host Activity under CODE_MEDIA_ACTIVITY.
            menu.MenuItemClick += (sender2, e2) => 
            {
                if (e2.Item.ItemId == Resource.Id.photo_menu_take_photo)
                {
                    GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(AnalyticsManager.CameraPage.CommentText, AnalyticsManager.CameraSelection.Take));
                    TakeAPicture(profileDetHisID);
                }

                if (e2.Item.ItemId == Resource.Id.photo_menu_take_video)
                {
                    TakeAVideo(profileDetHisID);
                }

                if (e2.Item.ItemId == Resource.Id.photo_menu_choose_photo)
                {
                    GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(AnalyticsManager.CameraPage.CommentText, AnalyticsManager.CameraSelection.Gallery));
                    SelectFromGallery(profileDetHisID);
                }
                if (e2.Item.ItemId == Resource.Id.photo_menu_delete_photo)
                {
                    // Clearing the selected state hides the delete item next time and lets a
                    // device without a camera app go straight to the gallery.
                    FileManager.DeleteItem(LeviathanManager.GetSaveImageFileNameForReport(userID, jobID, profileDetHisID.ToString()));
                    photoImage.Selected = false;
                    photoImage.Enabled = false;
                }
            };

            // Re-enables the button whenever the popup closes.
            menu.DismissEvent += (sender3, e3) =>
            {
                photoImage.Enabled = true;
            };

            menu.Show();
        }

        private void TakeAVideo(int id)
        {
            var intent = new Intent(context, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_CAMERA_VIDEO);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            // A new GUID keeps each capture's file name unique, for example mellaNia_12_<guid>.mp4
            // for id 12.
            intent.PutExtra(MediaActivity.KEY_FILENAME, string.Format("mellaNia_{0}_{1}.mp4", id.ToString(), Guid.NewGuid()));
            (context as Activity).StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        /// <summary>
        /// Same launch as TakeAVideo but for a still image with a matching .jpg name.
        /// </summary>
        private void TakeAPicture(int id)
        {
            var intent = new Intent(context, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_CAMERA_IMAGE);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            intent.PutExtra(MediaActivity.KEY_FILENAME, string.Format("mellaNia_{0}_{1}.jpg", id.ToString(), Guid.NewGuid()));
            (context as Activity).StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        /// <summary>
        /// Opens MediaActivity's picker for images or videos; unlike the capture paths, no file
        /// name is passed.
        /// </summary>
        private void SelectFromGallery(int id)
        {
            var intent = new Intent(context, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_GALLERY_IMAGE_VIDEO);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            (context as Activity).StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        /// <summary>
        /// Assigning Text also fires the TextChanged handler, so commentTextChanged subscribers
        /// receive the new text.
        /// </summary>
        public void SetText(string text)
		{
			if (text == null)
				text = "";

			if (editText != null)
				editText.Text = text;

            UpdateCharLeftText();
		}

        /// <summary>
        /// Example: MinValue 20 with 5 characters shows 5/20 and num 15, so IsValid becomes false;
        /// at 20 characters num is 0 and it becomes true. With MinValue 0 any text, even empty, is
        /// valid.
        /// </summary>
        public void UpdateCharLeftText()
        {
            int num = MinValue - SpannedString.ValueOf(editText.Text).Length();         

            charLeftText.Text = SpannedString.ValueOf(editText.Text).Length().ToString() + "/" + MinValue.ToString();

            if (num <= 0)
                IsValid = true;
            else
                IsValid = false;
        }

        public string GetText()
        {
            return editText.Text;
        }
        
		/// <summary>
		/// MaxValue 0 installs an empty filter array, removing any cap; otherwise all filters are
		/// replaced by one length filter, so input beyond MaxValue characters is cut off.
		/// </summary>
		public void SetMaxFilterToEditText()
		{
			if (MaxValue == 0)
			{
                editText.SetFilters(new IInputFilter[] { });
				return;
			}

            Android.Text.InputFilterLengthFilter inputFilterLengthFilter = new InputFilterLengthFilter(MaxValue);
            IInputFilter[] inputFilterArray = new IInputFilter[] { inputFilterLengthFilter }; 
            editText.SetFilters(inputFilterArray);
        }
	}
}
