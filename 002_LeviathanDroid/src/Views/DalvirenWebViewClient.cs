/*
 * Support classes for a WebView that shows the portal at ServerConnection.DALVIREN_BASE_URL. The
 * web client lets navigation stay only on the portal's host and reports when pages start and
 * finish loading. The chrome client turns JavaScript alerts into an event and loads popup targets
 * in place. The download listener checks storage permissions, then queues a DownloadManager
 * request that carries the WebView cookies and saves into a fixed folder under the public
 * Documents directory. A broadcast receiver registered for each download opens the downloaded file
 * as a PDF once a download completes.
 */
using System;

using Android.Webkit;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using Token = System.Threading.CancellationToken;
using System.Diagnostics;
using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Leviathan.Core.SL;
using Leviathan.Droid.Fragments;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Managers;
using Android.Content.Res;
using Android.Text;
using AuditApp.Android;

namespace Leviathan.Droid.Views
{
    public class DalvirenWebViewClient : WebViewClient
    {
        /// <summary>
        /// Parsed once; only its Host is compared with the host of each URL.
        /// </summary>
        private System.Uri DALVIRENBaseUri = new System.Uri(ServerConnection.DALVIREN_BASE_URL);

        public event Action<string> PageLoadFinished;
        public event Action<string> PageLoadStarted;


        /// <summary>
        /// Returning false lets the WebView load the URL and true blocks it. A link to another host
        /// is therefore neither loaded nor opened anywhere else.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            //If the target url is the same host as the base DALVIREN domain, allow it to load
            if (new System.Uri(url).Host == DALVIRENBaseUri.Host)
            {
                return false;
            }

            return true;
        }
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Raised after the base call, with the URL that finished loading.
            PageLoadFinished?.Invoke(url);
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            PageLoadStarted?.Invoke(url);
        }
    }

    public class DalvirenWebChromeClient : WebChromeClient
    {
        private System.Uri DALVIRENBaseUri = new System.Uri(ServerConnection.DALVIREN_BASE_URL);

        public event Action<string> JavascriptMessageReceived;


        /// <summary>
        /// Forwards the alert text to subscribers. Cancel closes the JavaScript dialog, and
        /// returning true tells the WebView that no alert of its own should be shown.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            JavascriptMessageReceived?.Invoke(message);

            result.Cancel();
            return true;
        }

        /// <summary>
        /// Popup windows are never created. The link under the last touch is loaded in the same
        /// view when it is on the portal's host, as DalvirenWebViewClient allows; any other link,
        /// or none (Extra is null when the hit was not on an anchor), is dropped.
        /// </summary>
        public override bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg)
        {
            string anchorHref = view.GetHitTestResult().Extra;
            if (anchorHref != null && new System.Uri(anchorHref).Host == DALVIRENBaseUri.Host)
                view.LoadUrl(anchorHref);

            return true;
        }
    }



    public class DalvirenDownloadListener : Java.Lang.Object, IDownloadListener
    {
        Activity context;
        /// <summary>
        /// Set by CreateDirectoryForPdfDownloads at the start of each StartDownload; the
        /// containment check depends on it, so that call must come first.
        /// </summary>
        Java.IO.File dir;

        /// <summary>
        /// Raised before the permission check, so subscribers are notified even when the download
        /// waits for permissions.
        /// </summary>
        public event Action<string, string, string, string> DownloadStarting;

        public DalvirenDownloadListener(Activity _context)
        {
            context = _context;
        }

        public void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength)
        {
            this.DownloadStarting?.Invoke(url, userAgent, contentDisposition, mimetype);

            this.TryStartDownload(url, userAgent, contentDisposition, mimetype);
        }

        void TryStartDownload(string url, string userAgent, string contentDisposition, string mimetype)
        {
            // Uses the first entry of each permission array from StaticHelper.
            var requestPermissions = new[]
            {
                    StaticHelper.PermissionReadExternal[0],
                    StaticHelper.PermissionWriteExternal[0]
            };

            var readPermissionStatus = ContextCompat.CheckSelfPermission(context, requestPermissions[0]);
            var writePermissionStatus = ContextCompat.CheckSelfPermission(context, requestPermissions[1]);

            // Both read and write access must be granted before anything is queued.
            if(readPermissionStatus == Android.Content.PM.Permission.Granted 
               && writePermissionStatus == Android.Content.PM.Permission.Granted)
            {
                this.StartDownload(url, userAgent, contentDisposition, mimetype);
            }
            else
            {
                // The download is not retried here. The activity's permission result for
                // PERMISSION_CODE_DALVIREN_PDF must call StartDownload again.
                ActivityCompat.RequestPermissions(context, requestPermissions, StaticHelper.PERMISSION_CODE_DALVIREN_PDF);
            }

        }


        /// <summary>
        /// Public so the host activity can call it directly once permissions are granted.
        /// </summary>
        public void StartDownload(string url, string userAgent, string contentDisposition, string mimetype)
        {
            this.CreateDirectoryForPdfDownloads();

            var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));

            request.SetMimeType(mimetype);

            var cookies = CookieManager.Instance.GetCookie(url);

            // The WebView session cookies for this URL are copied so that the download is made as
            // the logged-in user.
            request.AddRequestHeader("Cookie", cookies);
            request.AddRequestHeader("User-Agent", userAgent);
            request.SetDescription(StringManager.Downloading_File_Message + "...");

            // The extension is the MIME subtype, for example "application/pdf" gives "pdf". A
            // mimetype without '/' is taken whole, so an empty one gives no extension.
            string extension = mimetype.Substring(mimetype.IndexOf('/') + 1);
            // A fallback name looks like "DALVIREN_1700000000000.pdf", using Unix milliseconds.
            string defaultFileName = "DALVIREN_" + DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString() + "." + extension;
            // Takes everything after "filename=" plus one more character, so the opening quote is
            // skipped, and drops the closing quote. Parameters after the name stay in it.
            string fileName = String.IsNullOrEmpty(contentDisposition)
                ? defaultFileName
                : contentDisposition.Substring(contentDisposition.IndexOf("filename=", StringComparison.Ordinal) + 10).TrimEnd('"');

            var file = new Java.IO.File(dir,
                                        fileName);

            // A name taken from the header could contain path parts. For example, "../x.pdf"
            // resolves to the Documents folder rather than dir, so the file falls back to the
            // timestamped default name.
            if (!this.IsDirectlyInsideDownloadDirectory(file))
            {
                fileName = defaultFileName;
                file = new Java.IO.File(dir, fileName);
            }

            request.SetTitle(fileName);
            request.AllowScanningByMediaScanner();


            request.SetNotificationVisibility(DownloadVisibility.Visible);


            request.SetDestinationUri(Android.Net.Uri.FromFile(file));

            var receiver = new DalvirenDownloadBroadcastReceiver();
            // The URI that will be opened is StaticHelper.PDF_PROVIDER followed by the file's
            // absolute path.
            receiver.SetFileUri(Android.Net.Uri.Parse(StaticHelper.PDF_PROVIDER + file.AbsolutePath));

            // Each download registers its own receiver for the completion broadcast that
            // DownloadManager sends.
            context.RegisterReceiver(receiver, new IntentFilter(DownloadManager.ActionDownloadComplete));

            var downloadManager = (DownloadManager)context.GetSystemService(Context.DownloadService);

            downloadManager.Enqueue(request);

            Toast.MakeText(context, StringManager.Downloading_File_Message, ToastLength.Long).Show();
        }

        private bool IsDirectlyInsideDownloadDirectory(Java.IO.File file)
        {
            // Canonical paths resolve ".." and symbolic links, so only a file whose real parent is
            // dir passes.
            var parent = file.CanonicalFile.ParentFile;
            return parent != null && parent.CanonicalPath == dir.CanonicalPath;
        }

        void CreateDirectoryForPdfDownloads()
        {

            // A fixed subfolder of the public Documents directory; Mkdirs also creates any missing
            // parents.
            dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "Mellania");

            if (!dir.Exists())
            {
                dir.Mkdirs();
            }
        }
    }


    [BroadcastReceiver(Enabled = true)]
    public class DalvirenDownloadBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Must be set before the receiver is registered, because OnReceive opens this URI.
        /// </summary>
        Uri fileUri;

        public void SetFileUri(Uri _fileUri)
        {
            this.fileUri = _fileUri;
        }

        /// <summary>
        /// Opens the stored URI as application/pdf whatever the download's own MIME type, then
        /// unregisters so that this receiver acts on only one broadcast.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            var pdfIntent = new Intent(Intent.ActionView);
            pdfIntent.SetDataAndType(fileUri, "application/pdf");

            context.StartActivity(pdfIntent);
            context.UnregisterReceiver(this);
        }
    }
}
