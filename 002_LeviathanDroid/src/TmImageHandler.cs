/*
 * Manages one image slot on a form. It holds the slot's views, switches their visibility by
 * ImageState and, on construction, decides where the preview comes from. With no url outside audit
 * mode, the slot starts in Choose. In audit mode it reads a locally saved upload request, decodes
 * its base64 PNG and shows a 100 dp thumbnail with the saved comment. Otherwise it shows the
 * server comment and downloads the image from imageData.url. Loading runs on background tasks, and
 * every view change is posted back through RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Java.IO;
using System;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using System.Net.Http;
using Newtonsoft.Json;

namespace Leviathan.Droid
{
    public class TmImageHandler
    {
        Context context;
        public ImageView TNImageView;
        public int orderID;
        /// <summary>
        /// Backing value for CurrentState; it is assigned through the property so the views follow
        /// it.
        /// </summary>
        private ImageState _currentState;
        private ProgressBar imageStatusProgressBar;
        public ImageData imageData;
        Button selectImageButton;
        LinearLayout uploadLayout;
        LinearLayout successLayout;

        public string Image64String { get; set; }
        public EditText commentTextView;
        public ImageView successImageView;
        public TextView successCommentText;

        public event Action<TmImageHandler> UploadImageClicked;

        #region View Item Change Styles
        /// <summary>
        /// Choose shows only the select button. ShowProgress shows the upload layout with the
        /// spinner, and Finished shows it without the spinner. Uploaded shows only the success
        /// layout.
        /// </summary>
        public enum ImageState
        {
            Choose,
            ShowProgress,
            Finished,
            Uploaded
        }

        public ImageState CurrentState
        {
            get { return _currentState; }
            set
            {
                // The state is stored before the null check, so it is kept even when the views are
                // not wired and nothing is redrawn.
                _currentState = value;

                if (TNImageView == null || imageStatusProgressBar == null)
                {
                    return;
                }


                if (_currentState == ImageState.Choose)
                {
                    uploadLayout.Visibility = ViewStates.Gone;
                    selectImageButton.Visibility = ViewStates.Visible;
                    successLayout.Visibility = ViewStates.Gone;
                    imageStatusProgressBar.Visibility = ViewStates.Gone;
                }
                else if (_currentState == ImageState.ShowProgress)
                {
                    uploadLayout.Visibility = ViewStates.Visible;
                    selectImageButton.Visibility = ViewStates.Gone;
                    successLayout.Visibility = ViewStates.Gone;
                    imageStatusProgressBar.Visibility = ViewStates.Visible;
                }
                else if (_currentState == ImageState.Finished)
                {
                    uploadLayout.Visibility = ViewStates.Visible;
                    selectImageButton.Visibility = ViewStates.Gone;
                    successLayout.Visibility = ViewStates.Gone;
                    imageStatusProgressBar.Visibility = ViewStates.Gone;
                }
                else if (_currentState == ImageState.Uploaded)
                {
                    uploadLayout.Visibility = ViewStates.Gone;
                    selectImageButton.Visibility = ViewStates.Gone;
                    successLayout.Visibility = ViewStates.Visible;
                    imageStatusProgressBar.Visibility = ViewStates.Gone;
                }

                // After any state change, the image is re-enabled and redrawn.
                TNImageView.Enabled = true;
                TNImageView.Invalidate();
            }
        } 
        #endregion

        /// <summary>
        /// Stores the views, then picks the initial state. isAudit, userID and jobID are used only
        /// to locate a saved upload file for img_id.
        /// </summary>
        public TmImageHandler(Activity context, Button selectImageButton, LinearLayout uploadLayout, ImageView imageView, ProgressBar imageStatusProgressBar,
            EditText commentTextView, int orderID, ImageData imageData,
            LinearLayout successLayout, ImageView successImageView, TextView successCommentText, bool isAudit, string userID, string jobID)
        {
            this.context = context;
            TNImageView = imageView;
            this.imageStatusProgressBar = imageStatusProgressBar;
            this.orderID = orderID;
            this.imageData = imageData;
            this.selectImageButton = selectImageButton;
            this.commentTextView = commentTextView;
            this.successImageView = successImageView;
            this.successCommentText = successCommentText;
            this.uploadLayout = uploadLayout;
            this.successLayout = successLayout;

            // Nothing can be shown, so the slot waits for the user to pick an image.
            if (string.IsNullOrEmpty(imageData.url) && !isAudit)
            {
                CurrentState = ImageState.Choose;
                return;
            }

            // Clears any previous bitmap before a new one is loaded.
            successImageView.SetImageDrawable(null);
            successImageView.Invalidate();

            // The slot stays in ShowProgress until a background task moves it to Uploaded, or back
            // to Choose.
            CurrentState = ImageState.ShowProgress;

            if (isAudit)
            {
                // With no saved file for this user, job and image id, the slot falls back to
                // Choose.
                bool result = FileManager.CheckItemExists(LeviathanManager.GetSaveImageFileName(userID, jobID, imageData.img_id.ToString()));

                if (!result)
                {
                    CurrentState = ImageState.Choose;
                    return;
                }

                // ApplyDimension multiplies by screen density, so on a density of 2.0 each side is
                // 200 pixels.
                float sizeInDp = 100;
                int widthInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, sizeInDp, context.Resources.DisplayMetrics);
                int heightInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, sizeInDp, context.Resources.DisplayMetrics);

                // Reading, decoding and scaling run off the UI thread, and every view change is
                // posted back with RunOnUiThread.
                Task.Factory.StartNew(() =>
                {
                    ImageUploadRequest savedItem;

                    try
                    {
                        // GetResult blocks this background task until the file is read; a
                        // JsonReaderException means the saved file could not be parsed.
                        savedItem = FileManager.GetItem<ImageUploadRequest>(LeviathanManager.GetSaveImageFileName(userID, jobID, imageData.img_id.ToString())).GetAwaiter().GetResult();
                    }
                    catch (JsonReaderException)
                    {
                        // A parse failure shows a toast and returns the slot to Choose, and the
                        // null savedItem skips the rest of the task.
                        savedItem = null;
                        StaticHelper.ShowToast(context, StringManager.Saved_Image_Could_Not_Recovered_Toast);
                        context.RunOnUiThread(() =>
                        {
                            CurrentState = ImageState.Choose;
                        });
                    }

                    if (savedItem != null)
                    {
                        context.RunOnUiThread(() =>
                        {
                            successCommentText.Text = savedItem.Comments;
                            successCommentText.Visibility = string.IsNullOrEmpty(savedItem.Comments) ? ViewStates.Gone : ViewStates.Visible;
                            successCommentText.Invalidate();
                        });

                        // Splitting on the data-URI prefix leaves the base64 payload in element 1.
                        string base64ImageString = savedItem.ImageData.Split(new string[] { "data:image/png;base64," }, StringSplitOptions.None)[1];
                        var imageBytes = Convert.FromBase64String(base64ImageString);

                         
                        int width = widthInPixels;
                        int height = heightInPixels;
                        // When the decoded bitmap is null, no image is set, but the state still
                        // becomes Uploaded below.
                        Bitmap resizedBitmap = BitmapHelpers.LoadAndResizeBitmap(imageBytes, width, height);
                        if (resizedBitmap != null)
                        {
                            context.RunOnUiThread(() =>
                            {
                                successImageView.SetImageBitmap(resizedBitmap);
                                successImageView.Invalidate();
                                // These variables are captured by the closures, so nulling them
                                // drops the task's references to the bitmap, bytes and string.
                                resizedBitmap = null;
                                imageBytes = null;
                                base64ImageString = null;
                                savedItem = null;
                            });
                        }
                        context.RunOnUiThread(() =>
                        {

                            CurrentState = ImageState.Uploaded;
                        });
                        // Forces a collection to reclaim the large byte array and strings once
                        // they are released.
                        System.GC.Collect();
                    }
                });
            }
            else
            {
                // The comment comes from imageData and is set right away on the constructor's
                // thread, before the download starts.
                successCommentText.Text = imageData.comments;
                successCommentText.Visibility = string.IsNullOrEmpty(imageData.comments) ? ViewStates.Gone : ViewStates.Visible;
                successCommentText.Invalidate();

                // StartNew with an async lambda returns a Task whose outer part completes at the
                // first await, and nothing here awaits it.
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        // Disposing the client after the single download releases its handler.
                        using (var client = new System.Net.Http.HttpClient(new HttpClientHandler()))
                        {
                            // A url with no "http" anywhere in it gets the https scheme prepended,
                            // and one that already contains it is left unchanged.
                            if(!imageData.url.Contains("http"))
                            {
                                imageData.url = "https://" + imageData.url;
                            }

                            // GetByteArrayAsync throws on a non-success HTTP status, which lands
                            // in the catch below.
                            var imageBytes = await client.GetByteArrayAsync(new System.Uri(imageData.url));

                            float sizeInDp = 100;
                            int widthInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, sizeInDp, context.Resources.DisplayMetrics);
                            int heightInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, sizeInDp, context.Resources.DisplayMetrics);

                            int width = widthInPixels;
                            int height = heightInPixels;
                            Bitmap resizedBitmap = BitmapHelpers.LoadAndResizeBitmap(imageBytes, width, height);
                            if (resizedBitmap != null)
                            {
                                context.RunOnUiThread(() =>
                                {
                                    successImageView.SetImageBitmap(resizedBitmap);
                                    successImageView.Invalidate();
                                    resizedBitmap = null;
                                });
                            }
                            context.RunOnUiThread(() =>
                            {
                                CurrentState = ImageState.Uploaded;
                            });
                        }

                        System.GC.Collect();
                    }
                    catch
                    {
                        // Any failure, whether in the url, the network or decoding, still moves to
                        // Uploaded, so the success layout shows the comment with no image.
                        context.RunOnUiThread(() =>
                        {
                            CurrentState = ImageState.Uploaded;
                        });
                    }
                });
            }
        }
    }
}
