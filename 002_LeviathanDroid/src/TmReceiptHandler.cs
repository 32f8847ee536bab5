/*
 * Drives the views of one receipt image slot through three states: waiting for an image,
 * uploading, and done. Setting CurrentState swaps the icon and shows or hides the progress bar,
 * the delete button and the success layout. The delete button asks the server to remove the
 * receipt image while a spinner is shown. It moves back to Choose on success and stays Finished on
 * failure.
 */
using System;
using Android.App;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.SL;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Net;
using Leviathan.Core.BL;

namespace Leviathan.Droid
{
    public class TmReceiptHandler
    {
		Activity context;
        public ImageView TNImageView;
		public int receiptNumber;

        public byte[] ImageByteData { get; set; }
		public string ImageName { get; set; }

		private ImageState _currentState;
		ProgressBar imageStatusProgressBar;
		Button deleteImage;
		public bool required;
		private View imageSuccessLayout;

		/// <summary>
		/// Returns the Yes text once the image is finished. Otherwise it returns No when the
		/// receipt is required and "N/A" when it is not.
		/// </summary>
		public string GetReceiptText()
		{
			if (CurrentState == ImageState.Finished)
				return StringManager.Yes;
			
			return required ? StringManager.No : "N/A";
		}

        public ImageState CurrentState
        {
            get { return _currentState; }
            // The value is stored before the view checks, so a state set before the views exist is
            // still kept. When the three checked views are present, imageSuccessLayout must also
            // be non-null, because every branch writes to it.
            set
            {
                _currentState = value;

                if (TNImageView == null || imageStatusProgressBar == null || deleteImage == null)
                    return;
                
                if (_currentState == ImageState.Choose)
                {
                    TNImageView.SetImageResource(Resource.Drawable.grayCamera);
					imageStatusProgressBar.Visibility = ViewStates.Gone;
					deleteImage.Visibility = ViewStates.Gone;
					imageSuccessLayout.Visibility = ViewStates.Gone;
                }
                else if (_currentState == ImageState.ShowProgress)
                {
					TNImageView.SetImageDrawable(null);
                    imageStatusProgressBar.Visibility = ViewStates.Visible;
					deleteImage.Visibility = ViewStates.Gone;
					imageSuccessLayout.Visibility = ViewStates.Gone;
                }
                else if (_currentState == ImageState.Finished)
                {
                    TNImageView.SetImageResource(Resource.Drawable.greenCheck);
                    imageStatusProgressBar.Visibility = ViewStates.Gone;
					deleteImage.Visibility = ViewStates.Visible;
					imageSuccessLayout.Visibility = ViewStates.Visible;
                }

				TNImageView.Enabled = true;
            }
        }

        /// <summary>
        /// Fields are assigned before CurrentState is set, because the setter reads the views;
        /// added picks the starting state. deleteImage must not be null, since the click handler is
        /// attached to it.
        /// </summary>
        public TmReceiptHandler(Activity context, ImageView imageView, ProgressBar imageStatusProgressBar, Button deleteImage, int receiptNumber, bool added, string securityKey, string jobID, View imageSuccessLayout, bool required)
		{
			this.required = required;
			this.imageSuccessLayout = imageSuccessLayout;
			this.context = context;
            this.TNImageView = imageView;
            this.imageStatusProgressBar = imageStatusProgressBar;
			this.receiptNumber = receiptNumber;
			this.deleteImage = deleteImage;

			if (added)
				CurrentState = ImageState.Finished;
			else
				CurrentState = ImageState.Choose;
			
			deleteImage.Click += async (sender, e) =>
			{
				ProgressDialog progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(context);

				try
				{
					await LeviathanManager.DeleteReceiptImage(securityKey, jobID, StaticHelper.Locale, receiptNumber.ToString());
					CurrentState = ImageState.Choose;
				}
				catch (AuthorizationException)
				{
					FeedbackHandler.ShowAuthorizationError(context);
					CurrentState = ImageState.Finished;
				}
				catch (Exception)
				{
					StaticHelper.ShowToast(context, StringManager.Delete_Failed);
					CurrentState = ImageState.Finished;
				}

				// Reached on success and after both caught failures, so the spinner closes in
				// every handled case.
				progressDialog.Dismiss();
			};
		}

        public enum ImageState { Choose, ShowProgress, Finished }
    }
}
