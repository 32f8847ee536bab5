/*
 * Runs one media request named by an action code in its launching intent, then finishes with a
 * result intent. Gallery image, gallery image-or-video and camera image hand off to other apps
 * through StartActivityForResult and come back in OnActivityResult. Camera video records in-app:
 * StartCameraVideo builds the screen, the surface callback opens the camera, Record and Stop drive
 * MediaRecorder, and submit returns the file. Each path checks permissions first and resumes from
 * OnRequestPermissionsResult when a request was needed. The output file and its folder are kept in
 * App._file and App._dir, and FinishActivityWithResult echoes the caller's extras along with the
 * file and isVideo.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Java.IO;
using Leviathan.Core.BL.Managers;
using Timer = System.Timers.Timer;

namespace Leviathan.Droid
{
    /// <summary>
    /// The activity is locked to portrait, which is why the camera display and recording hint use a
    /// fixed 90 degrees.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MediaActivity : AppCompatActivity, ISurfaceHolderCallback, MediaRecorder.IOnInfoListener
    {
        /// <summary>
        /// These action codes also serve as request codes for StartActivityForResult, so
        /// OnActivityResult dispatches on the same values OnCreate read.
        /// </summary>
        public static readonly int ACTION_GALLERY_IMAGE = 10;

        public static readonly int ACTION_CAMERA_IMAGE = 11;

        public static readonly int ACTION_GALLERY_IMAGE_VIDEO = 12;

        public static readonly int ACTION_CAMERA_VIDEO = 13;

        /// <summary>
        /// Extra keys read from the launching intent in OnCreate and written back in
        /// FinishActivityWithResult.
        /// </summary>
        public static readonly string KEY_ACTION = "mediaAction";
        public static readonly string KEY_FILENAME = "fileName";
        public static readonly string KEY_EXTRA_STRING = "extraString";
        public static readonly string KEY_EXTRA_INT = "extraInt";
        public static readonly string KEY_MEDIA_FILE = "mediaFile";
        public static readonly string KEY_IS_VIDEO = "isVideo";

        /// <summary>
        /// Set for the camera-video action or when a gallery pick resolves through the video table,
        /// and returned under KEY_IS_VIDEO.
        /// </summary>
        private bool isVideo;

        private int action;
        private string fileName;
        private string extraString;
        private int extraInt;

        // Camera vars
        private MediaRecorder recorder;
        /// <summary>
        /// Opened in StartPreview and lent to the recorder through Unlock. It is reclaimed with
        /// Lock and freed by ReleaseCamera.
        /// </summary>
        private Camera camera;
        private bool isRecording;

        // Preview view 
        private VideoView preview;
        private ImageView capture;
        /// <summary>
        /// Chosen in StartPreview and read by PrepareRecorder and SurfaceChanged; null until
        /// StartPreview has opened a camera.
        /// </summary>
        CamcorderProfile profile;

        // Playback view 
        private ImageView play;
        private VideoView playbackView;
        private RobotoTextView retake;
        private RobotoTextView submit;
        private int countdown_duration;
        /// <summary>
        /// Milliseconds. 60000 sets the recorder's limit and, divided by 1000, the 60-second
        /// on-screen countdown in Record.
        /// </summary>
        private int max_record_duration = 60000;
        private Timer recordTimer;
        private RobotoTextView countdown;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A missing action extra reads as -1 and cancels at once. A missing extraInt reads as
            // 0.
            action = Intent.GetIntExtra(KEY_ACTION, -1);
            fileName = Intent.GetStringExtra(KEY_FILENAME);
            extraString = Intent.GetStringExtra(KEY_EXTRA_STRING);
            extraInt = Intent.GetIntExtra(KEY_EXTRA_INT, 0);

            if (action < 0)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }

            // Cleared so a file left by an earlier run is never returned by this one.
            App._file = null;
            if (action == ACTION_GALLERY_IMAGE)
            {
                TryStartGalleryImage();
            }
            else if (action == ACTION_CAMERA_IMAGE)
            {
                TryStartCameraImage();
            }
            else if (action == ACTION_GALLERY_IMAGE_VIDEO)
            {
                TryStartGalleryImageAndVideo();
            }
            else if (action == ACTION_CAMERA_VIDEO)
            {
                // Hide statusbar
                Window.AddFlags(WindowManagerFlags.Fullscreen);
                isVideo = true;
                TryStartCameraVideo();
            }
            else
            {
                FinishActivityWithResult(Result.Canceled);
            }
        }

        #region StartCamera

        #region video
        /// <summary>
        /// Requires App._file, which StartCameraVideo sets. The camera must be unlocked before
        /// SetCamera, and the sources must be set before SetProfile. Returns false when no camera
        /// can be opened or Prepare throws; ReleaseRecorder then locks the camera back.
        /// </summary>
        private bool PrepareRecorder()
        {
            if (camera == null)
                StartPreview();
            if (camera == null)
                return false;
            recorder = new MediaRecorder();
            recorder.SetOnInfoListener(this);
            camera.Unlock();
            recorder.SetCamera(camera);
            recorder.SetAudioSource(AudioSource.Camcorder);
            recorder.SetVideoSource(VideoSource.Camera);
            recorder.SetOrientationHint(90);
            recorder.SetMaxDuration(max_record_duration);
            recorder.SetProfile(profile);
            recorder.SetOutputFile(App._file.Path);

            try
            {
                recorder.Prepare();
            }
            catch (Exception)
            {
                ReleaseRecorder();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first pass keeps sizes within 0.1 of w/h that also occur in previewSizes and picks
        /// the height closest to h. Example: w=1280, h=720 gives 1.78; 1920x1080 passes with diff
        /// 360, 1280x720 wins with diff 0, and 640x480 (1.33) is skipped. The second pass drops the
        /// ratio test. The result is null when no size is also a preview size.
        /// </summary>
        public Android.Hardware.Camera.Size GetOptimalVideoSize(IList<Android.Hardware.Camera.Size> supportedVideoSizes,
            IList<Android.Hardware.Camera.Size> previewSizes, int w, int h)
        {
            const double AspectRatioTolerance = 0.1;
            var targetRatio = (double)w / h;

            if (supportedVideoSizes == null)
                supportedVideoSizes = previewSizes;

            Android.Hardware.Camera.Size optimalSize = null;

            var minDiff = double.MaxValue;

            // Target view height
            var targetHeight = h;

            // Try to find a size match which suits the whole screen minus the menu on the left.
            foreach (var size in supportedVideoSizes)
            {
                if (Math.Abs((double)size.Width / size.Height - targetRatio) > AspectRatioTolerance)
                    continue;
                if (Math.Abs(size.Height - targetHeight) < minDiff && previewSizes.Contains(size))
                {
                    optimalSize = size;
                    minDiff = Math.Abs(size.Height - targetHeight);
                }
            }

            // Cannot find the one match the aspect ratio. This should not happen.
            // Ignore the requirement.
            if (optimalSize == null)
            {
                System.Diagnostics.Debug.WriteLine("No preview size match the aspect ratio");
                minDiff = double.MaxValue;
                foreach (var size in supportedVideoSizes)
                {
                    if (Math.Abs(size.Height - targetHeight) < minDiff && previewSizes.Contains(size))
                    {
                        optimalSize = size;
                        minDiff = Math.Abs(size.Height - targetHeight);
                    }
                }
            }
            return optimalSize;
        }

        #endregion

        #region release

        /// <summary>
        /// Reset then Release frees the recorder. Lock hands the camera back from the recorder so
        /// it can be released or reused. The recorder only exists after PrepareRecorder has checked
        /// the camera.
        /// </summary>
        void ReleaseRecorder()
        {
            if (recorder != null)
            {
                recorder.Reset();   // clear recorder configuration
                recorder.Release(); // release the recorder object
                recorder = null;
                camera.Lock();      // lock camera for later use
            }
        }

        void ReleaseCamera()
        {
            if (camera != null)
            {
                camera.Release();       // release the camera for other applications          
                camera = null;
            }
        }

        /// <summary>
        /// While recording, Stop ends the file and frees recorder and camera. Otherwise both are
        /// freed here so other apps can reach the camera while paused.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            if (isRecording)
                Stop();
            else
            {
                ReleaseRecorder();
                ReleaseCamera();
            }
        }

        /// <summary>
        /// Re-registering the surface callback lets SurfaceCreated reopen the camera after a pause.
        /// preview is null for every action except camera video.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (preview != null)
                preview.Holder.AddCallback(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ReleaseRecorder();
            ReleaseCamera();
            if (preview != null)
                preview.Holder.RemoveCallback(this);
        }

        #endregion

        /// <summary>
        /// App._dir is a folder under the public Pictures directory, created when missing. For
        /// video, free space is availableBlocks * blockSize. Example: 100000 free blocks of 4096
        /// bytes is 409,600,000, below the limit, so a popup finishes the activity when dismissed.
        /// The caller continues meanwhile, and a failing StatFs is ignored.
        /// </summary>
        void CreateDirectoryForPictures()
        {
            App._dir = new File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "Mellania");
            if (!App._dir.Exists())
            {
                App._dir.Mkdirs();
            }

            if (isVideo)
            {
                // Video requires more space and the phone must have a minimum of 500 mb of disc space available.
                try
                {
                    StatFs stat = new StatFs(App._dir.Path);
                    long blockSize = stat.BlockSizeLong;
                    long availableBlocks = stat.AvailableBlocksLong;
                    if (((availableBlocks * blockSize)) < 524288000) // 500 megs.
                    {
                        FeedbackHandler.ShowPopup(
                            this,
                            StringManager.Insufficient_Storage,
                            StringManager.Insufficient_Storage_Message,
                            () =>
                            {
                                Finish();
                            });
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }
        #endregion


        #region StartGallery

        private void TryStartGalleryImage()
        {
            if (ContextCompat.CheckSelfPermission(this, StaticHelper.PermissionReadExternal[0]) == Permission.Granted)
            {
                StartGalleryImage();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, StaticHelper.PermissionReadExternal, StaticHelper.PERMISSION_CODE_GALLERY);
            }
        }

        /// <summary>
        /// ACTION_GET_CONTENT filtered to images, wrapped in a chooser. The pick comes back to
        /// OnActivityResult under ACTION_GALLERY_IMAGE.
        /// </summary>
        void StartGalleryImage()
        {
            var imageIntent = new Intent();
            imageIntent.SetType("image/*");
            imageIntent.SetAction(Intent.ActionGetContent);
            Intent intent = Intent.CreateChooser(imageIntent, StringManager.Select_Picture);

            StartActivityForResult(intent, ACTION_GALLERY_IMAGE);
        }

        /// <summary>
        /// All three permissions must already be granted; otherwise all three are requested
        /// together under the camera request code.
        /// </summary>
        private void TryStartCameraImage()
        {
            string[] permissions = new string[3] { StaticHelper.PermissionCamera[0], StaticHelper.PermissionReadExternal[0], StaticHelper.PermissionWriteExternal[0] };

            if (ContextCompat.CheckSelfPermission(this, permissions[0]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, permissions[1]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, permissions[2]) == Permission.Granted)
            {
                StartCameraImage();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, permissions, StaticHelper.PERMISSION_CODE_CAMERA);
            }
        }

        /// <summary>
        /// The capture app writes to App._file through a FileProvider content URI given as
        /// EXTRA_OUTPUT. Its result carries no file, so GetCameraResult returns App._file itself.
        /// </summary>
        void StartCameraImage()
        {
            CreateDirectoryForPictures();

            App._file = null;
            var intent = new Intent(MediaStore.ActionImageCapture);
            App._file = new File(App._dir, fileName);
            Android.Net.Uri photoURI = FileProvider.GetUriForFile(this, StaticHelper.FILE_PROVIDER, App._file);
            intent.PutExtra(MediaStore.ExtraOutput, photoURI);

            StartActivityForResult(intent, ACTION_CAMERA_IMAGE);
        }
        #endregion


        #region startGallery+video
        private void TryStartGalleryImageAndVideo()
        {
            if (ContextCompat.CheckSelfPermission(this, StaticHelper.PermissionReadExternal[0]) == Permission.Granted)
            {
                StartGalleryImageAndVideo();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, StaticHelper.PermissionReadExternal, StaticHelper.PERMISSION_CODE_GALLERYVIDEO);
            }
        }

        void StartGalleryImageAndVideo()
        {
            var imageIntent = new Intent();
            imageIntent.SetType("image/* video/*");
            imageIntent.SetAction(Intent.ActionGetContent);
            Intent intent = Intent.CreateChooser(imageIntent, StringManager.Select_Picture_or_Video);

            StartActivityForResult(intent, ACTION_GALLERY_IMAGE_VIDEO);
        }
        #endregion

        #region startCamera+video
        /// <summary>
        /// Audio permission is needed as well because PrepareRecorder sets a camcorder audio
        /// source.
        /// </summary>
        private void TryStartCameraVideo()
        {
            string[] permissions = new string[4] { StaticHelper.PermissionCamera[0], StaticHelper.PermissionReadExternal[0], StaticHelper.PermissionWriteExternal[0], StaticHelper.PermissionRecordAudio[0] };

            if (ContextCompat.CheckSelfPermission(this, permissions[0]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, permissions[1]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, permissions[2]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(this, permissions[3]) == Permission.Granted)
            {
                StartCameraVideo();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, permissions, StaticHelper.PERMISSION_CODE_CAMERAVIDEO);
            }
        }

        /// <summary>
        /// Nothing is recorded or opened here. Adding the surface callback leads to SurfaceCreated,
        /// which calls StartPreview, and recording starts only on the capture button. Each listener
        /// below acts on App._file set here.
        /// </summary>
        void StartCameraVideo()
        {
            SetContentView(Resource.Layout.activity_media);

            // Create a folder for pictures
            CreateDirectoryForPictures();

            App._file = null;

            App._file = new File(App._dir, fileName);

            capture = FindViewById<ImageView>(Resource.Id.media_recordButton);
            play = FindViewById<ImageView>(Resource.Id.media_playbackButton);
            preview = FindViewById<VideoView>(Resource.Id.media_videoPreview);
            playbackView = FindViewById<VideoView>(Resource.Id.media_videoPlayback);
            preview.Holder.AddCallback(this);
            var close = FindViewById<ImageView>(Resource.Id.media_changedMind);
            submit = FindViewById<RobotoTextView>(Resource.Id.media_useVideo);
            retake = FindViewById<RobotoTextView>(Resource.Id.media_retakeVideo);
            countdown = FindViewById<RobotoTextView>(Resource.Id.media_countdown);

            retake.Text = StringManager.CAMERA_Retake;
            submit.Text = StringManager.CAMERA_Use_Video;
            // Resets the play button's selected look when playback ends by itself.
            playbackView.Completion += (s, e) =>
            {
                play.Selected = false;
            };

            // Records again into the same App._file, replacing the previous take.
            retake.Click += (a, b) =>
            {
                // Reload the screen
                Record();
            };

            // Leaves without calling SetResult, so the caller gets the default canceled result
            // after the file is deleted.
            close.Click += (a, b) =>
            {
                // Reset and delete:
                ReleaseRecorder();
                ReleaseCamera();
                FileManager.DeleteItem(App._file.AbsolutePath);

                Finish();
            };

            capture.Click += (a, b) =>
            {
                // Stop recording and show the final recording
                if (isRecording)
                {
                    Stop();
                }
                else
                {
                    Record();
                }
            };

            // Return data when save is clicked:
            submit.Click += (a, b) =>
            {
                // GetCameraResult returns App._file with isVideo, already true from OnCreate, and
                // clears App._file.
                ReleaseCamera();
                // Back to the previous function
                GetCameraResult();
            };

            // Selected mirrors whether playback is running, so the button shows play or pause.
            play.Click += (a, b) =>
            {
                if (!playbackView.IsPlaying)
                {
                    play.Selected = true;
                    playbackView.Start();
                }
                else
                {
                    play.Selected = false;
                    playbackView.Pause();
                }
            };
        }

        /// <summary>
        /// A new 1000 ms timer is made on each call, and the countdown starts at
        /// max_record_duration / 1000. The UI switches to recording mode first. If PrepareRecorder
        /// fails, the camera is released and recording mode stays on screen with isRecording false.
        /// </summary>
        private void Record()
        {
            // Keep screen on
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            recordTimer = new Timer(1000);
            recordTimer.Elapsed += RecordTimer_Elapsed;
            countdown_duration = max_record_duration / 1000;

            // UI
            capture.Visibility = ViewStates.Visible;
            preview.Visibility = ViewStates.Visible;
            countdown.Visibility = ViewStates.Visible;
            playbackView.Visibility = ViewStates.Gone;
            submit.Visibility = ViewStates.Gone;
            play.Visibility = ViewStates.Gone;
            retake.Visibility = ViewStates.Gone;

            if (PrepareRecorder())
            {
                recorder.Start();
                isRecording = true;
                capture.Selected = true;
                recordTimer.Start();
            }
            else
            {
                ReleaseCamera();
            }
        }

        /// <summary>
        /// Runs on a timer thread, so text and Stop are sent to the UI thread. Formatting pads one
        /// digit: 9 shows "00:09", 45 shows "00:45". At 0 it calls Stop; a Stop already made by
        /// OnInfo makes this one return at the guard.
        /// </summary>
        private void RecordTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            countdown_duration--;

            RunOnUiThread(new System.Action(() =>
            {
                countdown.Text = countdown_duration > 9 ? $"00:{countdown_duration}" : $"00:0{countdown_duration}";

                if (countdown_duration == 0)
                {
                    Stop();
                }
            }));
        }

        /// <summary>
        /// The guard makes repeat calls from the button, timer, OnInfo and OnPause do nothing. A
        /// failed recorder.Stop deletes the partial file. Then recorder and camera are freed and
        /// the playback layout loads the file, positioned at 100 ms.
        /// </summary>
        private void Stop()
        {
            if (!isRecording)
                return;

            // Let the screen turn off again
            Window.ClearFlags(WindowManagerFlags.KeepScreenOn);

            try
            {
                recorder.Stop();
            }
            catch (Exception) // RuntimeException
            {
                App._file.Delete();
            }

            recordTimer.Stop();

            ReleaseRecorder();
            camera.Lock();
            ReleaseCamera();

            // UI
            capture.Selected = false;
            capture.Visibility = ViewStates.Gone;
            submit.Visibility = ViewStates.Visible;
            retake.Visibility = ViewStates.Visible;
            play.Visibility = ViewStates.Visible;
            preview.Visibility = ViewStates.Gone;
            countdown.Visibility = ViewStates.Gone;
            playbackView.Visibility = ViewStates.Visible;
            playbackView.SetVideoPath(App._file.AbsolutePath);
            playbackView.SeekTo(100);
            isRecording = false;
        }

        #endregion

        #region OnResult

        /// <summary>
        /// Each request code resumes the start method it belongs to when granted. Otherwise it
        /// shows a toast and finishes without a result.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (requestCode == StaticHelper.PERMISSION_CODE_GALLERY)
            {
                // The gallery asks for one permission; camera requests need every grant.
                if (grantResults[0] == Permission.Granted)
                {
                    StartGalleryImage();
                }
                else
                {
                    StaticHelper.ShowToast(this, StringManager.Permission_Error_Message("gallery"));
                    Finish();

                }
            }

            if (requestCode == StaticHelper.PERMISSION_CODE_GALLERYVIDEO)
            {
                if (grantResults[0] == Permission.Granted)
                {
                    StartGalleryImageAndVideo();
                }
                else
                {
                    StaticHelper.ShowToast(this, StringManager.Permission_Error_Message("gallery"));
                    Finish();

                }
            }

            if (requestCode == StaticHelper.PERMISSION_CODE_CAMERA)
            {
                if (grantResults.Length > 0 && Array.TrueForAll(grantResults, r => r == Permission.Granted))
                {
                    StartCameraImage();
                }
                else
                {
                    StaticHelper.ShowToast(this, StringManager.Permission_Error_Message("camera"));
                    Finish();

                }
            }

            if (requestCode == StaticHelper.PERMISSION_CODE_CAMERAVIDEO)
            {
                if (grantResults.Length > 0 && Array.TrueForAll(grantResults, r => r == Permission.Granted))
                {
                    StartCameraVideo();
                }
                else
                {
                    StaticHelper.ShowToast(this, StringManager.Permission_Error_Message("camera"));
                    Finish();

                }
            }
        }

        /// <summary>
        /// Any result other than OK, including the user backing out of the picker or camera,
        /// cancels. Otherwise the matching handler is chosen by request code.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != Result.Ok)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }

            if (requestCode == ACTION_GALLERY_IMAGE)
            {
                GetImageFromGalleryResult(data);
            }
            else if (requestCode == ACTION_CAMERA_IMAGE)
            {
                GetCameraResult();
            }
            else if (requestCode == ACTION_GALLERY_IMAGE_VIDEO)
            {
                GetImageOrVideoFromGalleryResult(data);
            }
            else if (requestCode == ACTION_CAMERA_VIDEO)
            {
                isVideo = true;
                GetCameraResult();
            }
            else
            {
                FinishActivityWithResult(Result.Canceled);
            }
        }

        /// <summary>
        /// Turns the picked content URI into a file path through GetPathToImage. A missing Data
        /// URI, an exception or a null path cancels.
        /// </summary>
        public void GetImageFromGalleryResult(Intent data)
        {
            // Must have and data and a filePath.  The file might only exit on the phone and we
            // could throw an Exception.
            if (data == null || data.Data == null)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }

            // Get the path to the image on sd card
            Android.Net.Uri uri = data.Data;

            // Try to get the image path
            string path = null;
            try
            {
                path = GetPathToImage(uri);
            }
            catch (Exception)
            {
                path = null;
            }

            // Check path
            if (path == null)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }

            // First create the file from the path
            Java.IO.File file = new Java.IO.File(path);
            FinishActivityWithResult(Result.Ok, file);
        }

        /// <summary>
        /// Looks in the image table first and then the video table. isVideo turns true once the
        /// video lookup returns, even with null, but a null path then cancels. The isVideo flag
        /// travels with the result.
        /// </summary>
        public void GetImageOrVideoFromGalleryResult(Intent data)
        {
            // Must have and data and a filePath.  The file might only exit on the phone and we
            // could throw an Exception.
            if (data == null || data.Data == null)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }

            // Get the path to the image on sd card
            Android.Net.Uri uri = data.Data;

            // Try to get the image path
            string path = null;
            try
            {
                path = GetPathToImage(uri);
            }
            catch (Exception)
            {
                path = null;
            }

            // Try to get the video path
            if (path == null)
            {
                try
                {
                    path = GetPathToVideo(uri);
                    isVideo = true;
                }
                catch (Exception)
                {
                    path = null;
                }
            }

            // Check path
            if (path == null)
            {
                FinishActivityWithResult(Result.Canceled);
                return;
            }
            // First create the file from the path
            Java.IO.File file = new Java.IO.File(path);
            FinishActivityWithResult(Result.Ok, file);
        }

        /// <summary>
        /// Returns the file the capture app or recorder wrote and clears App._file for the next
        /// request.
        /// </summary>
        void GetCameraResult()
        {
            Java.IO.File file = App._file;
            FinishActivityWithResult(Result.Ok, file);

            App._file = null;
        }

        /// <summary>
        /// The first query reads column 0 of the picked URI and keeps the text after the last ':'.
        /// With "image:1234" that gives "1234", and with no colon the whole string is kept. That id
        /// selects a MediaStore image row whose Data column holds the path. An empty cursor makes
        /// GetString throw, which the callers treat as no path.
        /// </summary>
        string GetPathToImage(Android.Net.Uri uri)
        {
            string doc_id = "";
            using (Android.Database.ICursor c1 = this.ContentResolver.Query(uri, null, null, null, null))
            {
                c1.MoveToFirst();
                String document_id = c1.GetString(0);
                doc_id = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }

            string path = null;
            // The projection contains the columns we want to return in our query.
            string selection = MediaStore.Images.Media.InterfaceConsts.Id + " =? ";
            using (Android.Database.ICursor cursor = this.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, null, selection, new string[] { doc_id }, null))
            {
                if (cursor == null) return path;
                var columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                cursor.MoveToFirst();
                path = cursor.GetString(columnIndex);
            }
            return path;
        }

        /// <summary>
        /// Same two-step lookup as GetPathToImage, against the MediaStore video table and its Data
        /// column.
        /// </summary>
        string GetPathToVideo(Android.Net.Uri uri)
        {
            string doc_id = "";
            using (Android.Database.ICursor c1 = this.ContentResolver.Query(uri, null, null, null, null))
            {
                c1.MoveToFirst();
                String document_id = c1.GetString(0);
                doc_id = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }


            string path = null;
            // The projection contains the columns we want to return in our query.
            string selection = MediaStore.Video.Media.InterfaceConsts.Id + " =? ";
            using (Android.Database.ICursor cursor = this.ContentResolver.Query(MediaStore.Video.Media.ExternalContentUri, null, selection, new string[] { doc_id }, null))
            {
                if (cursor == null) return path;
                var columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Video.Media.InterfaceConsts.Data);
                cursor.MoveToFirst();
                path = cursor.GetString(columnIndex);
            }
            return path;
        }

        /// <summary>
        /// Echoing action, extraString and extraInt lets the caller route the result without
        /// keeping its own state. The file goes in as an extra even when null. The result is set on
        /// Parent when this activity is embedded, otherwise on itself.
        /// </summary>
        void FinishActivityWithResult(Result resultCode = Result.Ok, Java.IO.File file = null)
        {
            Intent intent = new Intent();

            // Standard
            intent.PutExtra(KEY_ACTION, action);
            intent.PutExtra(KEY_EXTRA_STRING, extraString);
            intent.PutExtra(KEY_EXTRA_INT, extraInt);

            // Files
            intent.PutExtra(KEY_MEDIA_FILE, file);

            // Getting a video or picture?
            intent.PutExtra(KEY_IS_VIDEO, isVideo);

            // Finish
            if (Parent == null)
            {
                SetResult(resultCode, intent);
            }
            else
            {
                Parent.SetResult(resultCode, intent);
            }
            Finish();
        }

        #endregion

        /// <summary>
        /// True when at least one activity handles ACTION_IMAGE_CAPTURE with the default category.
        /// </summary>
        public static bool IsThereAnAppToTakePictures(Context context)
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            IList<Android.Content.PM.ResolveInfo> availableActivities = context.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        #region camera preview
        /// <summary>
        /// Camera.Open() gives null when there is no back-facing camera, so the fallback takes the
        /// highest camera index. Zero cameras gives -1, a popup and Finish, leaving camera null for
        /// PrepareRecorder's check. The preview size is set to the 720p profile's frame size, or
        /// the low profile's. Stabilization is turned off and preview errors are ignored.
        /// </summary>
        private void StartPreview()
        {
            int camId = 0;
            if (camera == null)
            {
                camera = Camera.Open();
            }

            // Default camera
            if (camera == null)
            {
                // On tablets, camId = 0 appears to be a frontal camera
                // On phones camId = 0 is the back camera
                camId = Camera.NumberOfCameras - 1;

                if (camId == -1)
                {
                    FeedbackHandler.ShowPopup(this, StringManager.No_Camera_Error_Title, StringManager.No_Camera_Error);
                    Finish();
                    return;
                }
                camera = Camera.Open(camId);
            }

            // Get the size
            Camera.Parameters parameters = camera.GetParameters();

            IList<Android.Hardware.Camera.Size> previewSizes = parameters.SupportedPreviewSizes;

            if (CamcorderProfile.HasProfile(CamcorderQuality.V720p))
            {
                profile = CamcorderProfile.Get(CamcorderQuality.V720p);
            }
            else
            {
                profile = CamcorderProfile.Get(CamcorderQuality.Low);
            }
            parameters.SetPreviewSize(profile.VideoFrameWidth, profile.VideoFrameHeight);

            if (parameters.IsVideoStabilizationSupported)
                parameters.VideoStabilization = false;

            camera.SetParameters(parameters);
            camera.SetDisplayOrientation(90);

            try
            {
                camera.SetPreviewDisplay(preview.Holder);
                camera.StartPreview();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region method overriden from ISurfaceHolderCallback
        /// <summary>
        /// The preview is rotated 90 degrees, so width = height * frameHeight / frameWidth.
        /// Example: a 1280x720 profile on a 1920-pixel-tall surface gives 720/1280 * 1920 = 1080.
        /// </summary>
        public void SurfaceChanged(Android.Views.ISurfaceHolder holder, [GeneratedEnum] Android.Graphics.Format format, int width, int height)
        {
            double aspectRatio = ((double)profile.VideoFrameHeight / profile.VideoFrameWidth) * height;

            preview.LayoutParameters.Width = (int)aspectRatio;
            playbackView.LayoutParameters.Width = (int)aspectRatio;
        }

        /// <summary>
        /// In the video flow this is where the camera is opened, each time the preview surface is
        /// created.
        /// </summary>
        public void SurfaceCreated(Android.Views.ISurfaceHolder holder)
        {
            // For now, we'll just start the preview. 
            StartPreview();
        }

        /// <summary>
        /// Only stops the preview; the camera itself is freed in OnPause or OnDestroy.
        /// </summary>
        public void SurfaceDestroyed(Android.Views.ISurfaceHolder holder)
        {
            //Stop prewview if its in place
            if (camera != null)
                camera.StopPreview();
        }

        /// <summary>
        /// Registered in PrepareRecorder. Reaching max_record_duration ends the take through Stop,
        /// like the countdown reaching zero.
        /// </summary>
        public void OnInfo(MediaRecorder mr, [GeneratedEnum] MediaRecorderInfo what, int extra)
        {
            if (what == MediaRecorderInfo.MaxDurationReached)
            {
                Stop();
            }
        }
        #endregion

    }
}
