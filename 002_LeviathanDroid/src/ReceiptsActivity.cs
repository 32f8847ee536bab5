/*
 * Shows up to three receipt slots for a job, lets the user photograph or pick an image for each,
 * and uploads it. Receipt statuses arrive as intent extras receipt1 to receipt3; a value of "N/A"
 * gets no slot, and each other value gets an inflated row backed by a TmReceiptHandler. Tapping an
 * image in the Choose state starts MediaActivity with the receipt number. OnActivityResult resizes
 * and compresses the returned file off the UI thread, stores the bytes on the matching handler and
 * calls UploadImage, which moves the handler through ShowProgress to Finished or back to Choose.
 * Back or Up returns each handler's receipt text under the same receiptN keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Droid
{
    [Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReceiptsActivity : AppCompatActivity
    {
        LinearLayout pictureDescriptionContentLayout;
        /// <summary>
        /// Status strings read from the starting intent: "N/A" hides the slot, and a value equal to
        /// StringManager.Yes marks an image as already uploaded.
        /// </summary>
        string securityKey, jobID, receipt1, receipt2, receipt3;
        /// <summary>
        /// One handler per shown slot, in slot order; slots marked "N/A" have no entry, so lookups
        /// by receipt number can miss.
        /// </summary>
        List<TmReceiptHandler> receiptHandlers;

        public static readonly int PickImageId = 1000;

        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.activity_receipts);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            // The security key and job ID are passed to every handler and to the upload call, so
            // both must be present in the intent.
            securityKey = this.Intent.GetStringExtra("securityKey");
            jobID = this.Intent.GetStringExtra("jobID");

            receipt1 = this.Intent.GetStringExtra("receipt1");
            receipt2 = this.Intent.GetStringExtra("receipt2");
            receipt3 = this.Intent.GetStringExtra("receipt3");

            StaticHelper.SetActionBarTitle(this, StringManager.Receipts);
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.Receipt);

            ScrollView contentView = FindViewById<ScrollView>(Resource.Id.rl_activity_receipts_content);
            ProgressBar pb_loading = FindViewById<ProgressBar>(Resource.Id.pb_activity_receipts_loading);
            // The content stays hidden behind the progress bar until every row is inflated and
            // added at the end of OnCreate.
            contentView.Visibility = ViewStates.Invisible;
            pb_loading.Visibility = ViewStates.Visible;

            LayoutInflater layoutInflater = LayoutInflater.FromContext(this);
            pictureDescriptionContentLayout = FindViewById<LinearLayout>(Resource.Id.ll_picture_description_content);

            receiptHandlers = new List<TmReceiptHandler>();

            // i runs 1 to 3 and selects receipt1, receipt2 and receipt3 in turn; it also becomes
            // the handler's receipt number and the row title.
            for (int i = 1; i < 4; i++)
            {
                string receiptString;
                if (i == 1)
                {
                    receiptString = receipt1;
                }
                else if (i == 2)
                {
                    receiptString = receipt2;
                }
                else
                {
                    receiptString = receipt3;
                }

                // A plain string comparison, so a null extra is not "N/A" and still produces a
                // row.
                if (receiptString != "N/A")
                {
                    var view = layoutInflater.Inflate(Resource.Layout.line_receipts, null);
                    var pictureDescriptionHeaderTextView = view.FindViewById<TextView>(Resource.Id.tv_picture_description_header);
                    var sampleText = view.FindViewById<TextView>(Resource.Id.tv_picture_description_text);
                    var cameraView = view.FindViewById<View>(Resource.Id.view_line_receipt_camera);
                    var imageView = view.FindViewById<ImageView>(Resource.Id.iv_line_receipt_receipt);
                    var loadingProgress = view.FindViewById<ProgressBar>(Resource.Id.pb_line_receipt_receipt_loading);
                    var button = view.FindViewById<Button>(Resource.Id.btn_line_receipt_exchange);

                    ((TextView)view.FindViewById<RobotoTextView>(Resource.Id.tv_line_receipt_message)).Text = StringManager.Receipt_Uploaded_Message;
                    ((TextView)view.FindViewById<RobotoButton>(Resource.Id.btn_line_receipt_exchange)).Text = StringManager.REMOVE;

                    bool receiptRequired = false;
                    bool hasImageUploaded = false;
                    receiptRequired = receiptString != "N/A";
                    // Only an exact match with StringManager.Yes counts as uploaded; any other
                    // value, such as an empty string, starts the handler as not uploaded.
                    hasImageUploaded = receiptString == StringManager.Yes;

                    // The handler receives the row's image, progress bar, button and camera view,
                    // so later state changes made through it update this row.
                    TmReceiptHandler handler = new TmReceiptHandler(this, imageView, loadingProgress, button, i, hasImageUploaded, securityKey, jobID, cameraView, receiptRequired);
                    receiptHandlers.Add(handler);

                    imageView.Click += (sender, e) =>
                    {
                        // The image is disabled at once to block double taps; dismissing the
                        // menu or opening the gallery directly re-enables it, so other paths
                        // depend on the handler state to restore it.
                        imageView.Enabled = false;
                        // Only the Choose state opens a picker.
                        if (handler.CurrentState == TmReceiptHandler.ImageState.Choose)
                        {
                            // Show menu for taking a photo or selecting a photo
                            if (MediaActivity.IsThereAnAppToTakePictures(this))
                            {
                                Android.Support.V7.Widget.PopupMenu menu = new Android.Support.V7.Widget.PopupMenu(this, imageView);

                                try
                                {
                                    // PopupMenu hides item icons by default; this reflection finds
                                    // the private "mPopup" helper and calls its
                                    // setForceShowIcon(true) so the camera and gallery icons
                                    // appear.
                                    foreach (var field in menu.Class.GetDeclaredFields())
                                    {
                                        if ("mPopup" == field.Name)
                                        {
                                            field.Accessible = true;

                                            // get private mPopup member variable
                                            var _menuPopupHelper = field.Get(menu);

                                            // call the popup helper's setForceShowIcon method with true
                                            Java.Lang.Class.ForName(_menuPopupHelper.Class.Name)
                                                            .GetMethod("setForceShowIcon", Java.Lang.Boolean.Type)
                                                            .Invoke(_menuPopupHelper, new Java.Lang.Boolean(true));

                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // If the field or method is missing, the exception is logged
                                    // and the menu still opens, just without icons.
                                    System.Console.WriteLine(ex.ToString());
                                }

                                menu.Inflate(Resource.Menu.image_chooser_menu);

                                // The camera item opens the camera; every other item goes to the
                                // gallery. Both pass the handler's receipt number so the result
                                // can be routed back to this row.
                                menu.MenuItemClick += (sender2, e2) =>
                                {
                                    if (e2.Item.ItemId == Resource.Id.item_image_chooser_camera)
                                    {
                                        GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(AnalyticsManager.CameraPage.Receipt, AnalyticsManager.CameraSelection.Camera));
                                        TakeAPicture(handler.receiptNumber, (i + 1).ToString());
                                    }
                                    else
                                    {
                                        GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(AnalyticsManager.CameraPage.Receipt, AnalyticsManager.CameraSelection.Gallery));
                                        SelectAnImage(handler.receiptNumber);
                                    }
                                };
                                // Dismissal fires whether or not an item was chosen, so the image
                                // is re-enabled on every path through the menu.
                                menu.DismissEvent += (sender3, e3) => { imageView.Enabled = true; };
                                menu.Show();
                            }
                            else
                            {
                                // With no camera app available, the gallery opens directly. No
                                // menu dismissal will follow, so the image is re-enabled here.
                                SelectAnImage(handler.receiptNumber);
                                imageView.Enabled = true;
                            }
                        }
                    };

                    pictureDescriptionHeaderTextView.Text = StringManager.Receipt_Nr + " " + i;
                    sampleText.Visibility = receiptRequired ? ViewStates.Visible : ViewStates.Invisible;
                    sampleText.Text = StringManager.Receipt_Required_Text;

                    pictureDescriptionContentLayout.AddView(view);
                }
            }
            contentView.Visibility = ViewStates.Visible;
            pb_loading.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Does nothing unless bytes were set by OnActivityResult. Otherwise the upload runs on a
        /// background task, and all handler state changes are posted back to the UI thread.
        /// </summary>
        private void UploadImage(TmReceiptHandler handler)
        {
            if (handler.ImageByteData != null)
            {
                handler.CurrentState = TmReceiptHandler.ImageState.ShowProgress;

                Task.Factory.StartNew(async () =>
                {
                    UsImageUploadRequest uploadData = new UsImageUploadRequest();
                    uploadData.ImageBytes = handler.ImageByteData;
                    uploadData.ImageName = handler.ImageName;

                    try
                    {
                        // The receipt number goes to the server as a string, so slot 2 uploads as
                        // "2".
                        await LeviathanManager.UploadReceiptImage(securityKey, jobID, StaticHelper.Locale, uploadData, handler.receiptNumber.ToString());
                    }
                    catch (Leviathan.Core.SL.ConnectionException)
                    {
                        // Each failure type shows the same toast and returns the slot to Choose so
                        // the user can pick again. Authorization failures also show the
                        // authorization error first.
                        RunOnUiThread(() =>
                        {
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            handler.CurrentState = TmReceiptHandler.ImageState.Choose;
                        });
                        return;
                    }
                    catch (Leviathan.Core.SL.AuthorizationException)
                    {
                        RunOnUiThread(() =>
                        {
                            FeedbackHandler.ShowAuthorizationError(this);
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            handler.CurrentState = TmReceiptHandler.ImageState.Choose;
                        });
                        return;
                    }
                    catch (Exception)
                    {
                        RunOnUiThread(() =>
                        {
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            handler.CurrentState = TmReceiptHandler.ImageState.Choose;
                        });
                        return;
                    }

                    // The bytes are released only after a successful upload; on failure they stay
                    // on the handler until a new image replaces them.
                    handler.ImageByteData = null;
                    RunOnUiThread(() =>
                    {
                        handler.CurrentState = TmReceiptHandler.ImageState.Finished;
                    });
                });
            }
        }

        #region Image
        /// <summary>
        /// Opens the camera to take a picture for the given receipt
        /// </summary>
        private void TakeAPicture(int id, string file_prefix)
        {
            Intent intent = new Intent(this, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_CAMERA_IMAGE);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            // The file name combines the job ID with a fresh GUID, so every capture gets a unique
            // file. For example, job "42" gives mf_us_receipt_42_<guid>.jpg.
            intent.PutExtra(MediaActivity.KEY_FILENAME, string.Format("mf_us_receipt_{0}_{1}.jpg", jobID, Guid.NewGuid()));
            // Camera and gallery use the same request code; OnActivityResult tells the slots apart
            // only by the KEY_EXTRA_INT value echoed back.
            this.StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        private void SelectAnImage(int id)
        {
            Intent intent = new Intent(this, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_GALLERY_IMAGE);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            this.StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }
        #endregion

        /// <summary>
        /// Returns each shown slot's current text under "receipt" plus its number, the same keys
        /// OnCreate reads, so the caller can update its statuses. Slots hidden as "N/A" are left
        /// out of the result.
        /// </summary>
        public override void OnBackPressed()
        {
            var returnIntent = new Intent();
            for (int i = 0; i < receiptHandlers.Count; ++i)
            {
                var receiptNr = receiptHandlers[i].receiptNumber;
                returnIntent.PutExtra("receipt" + receiptNr, receiptHandlers[i].GetReceiptText());
            }
            // When this activity runs inside a parent activity, the result is set on the parent
            // instead.
            if(Parent == null)
                SetResult(Result.Ok, returnIntent);
            else 
                Parent.SetResult(Result.Ok, returnIntent);
            
            Finish();

            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed media results are ignored, so the slot keeps its current state.
            if (requestCode == StaticHelper.CODE_MEDIA_ACTIVITY && resultCode == Result.Ok)
            {
                var mediaFile = data.GetSerializableExtra(MediaActivity.KEY_MEDIA_FILE) as Java.IO.File;
                // This is the receipt number passed in through KEY_EXTRA_INT, with -1 if absent. A
                // -1 matches no handler, so the result is dropped.
                var tmLayoutID = data.GetIntExtra(MediaActivity.KEY_EXTRA_INT, -1);
                var originalUrl = data.GetStringExtra(MediaActivity.KEY_EXTRA_STRING);
                var action = data.GetIntExtra(MediaActivity.KEY_ACTION, -1);
                var isVideo = data.GetBooleanExtra(MediaActivity.KEY_IS_VIDEO, false);

                if (mediaFile == null)
                {
                    return;
                }

                var correspondingHandler = receiptHandlers.Find((x) => x.receiptNumber == tmLayoutID);

                if (correspondingHandler != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        // Decoding, resizing and compressing run off the UI thread. The file is
                        // resized against a 1600 by 1200 bound and then encoded as JPEG at quality
                        // 50.
                        Bitmap fullPictureBitmap = BitmapHelpers.LoadAndResizeBitmap(mediaFile.Path, 1600, 1200);

                        MemoryStream imageStream = new MemoryStream();
                        fullPictureBitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, imageStream);
                        byte[] bitmapData = imageStream.ToArray();

                        GC.Collect();

                        // The handler's fields are set and the upload starts on the UI thread,
                        // because UploadImage changes the handler's state.
                        RunOnUiThread(() =>
                        {
                            correspondingHandler.ImageByteData = bitmapData;
                            correspondingHandler.ImageName = mediaFile.Name;
                            UploadImage(correspondingHandler);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Shows a popup with a single "OK" button and passes null for the third argument.
        /// </summary>
        public void ShowRequiredFieldsNotFilledError()
        {
            FeedbackHandler.ShowPopup(this, StringManager.UnansweredAreasPopupTitle, StringManager.UnansweredAreasPopupMessage, null, "OK");
        }

        public void ShowImagesNotUploaded()
        {
            FeedbackHandler.ShowPopup(this, StringManager.ImagesNotUploadedPopupTitle, StringManager.ImagesNotUploadedPopupMessage, null, "OK");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The Up arrow enabled in OnCreate goes through OnBackPressed, so both routes
                // return the same result intent.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
