// Stand-in for Android.Webkit: a web view that records the pages it loads and the scripts it is given and calls its clients back; cookies kept per host.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool SupportMultipleWindows { get; private set; }
        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;
    }

    /// <summary>Loads pages by URL only (nothing is fetched or run): the clients hear of each load on the UI thread, scripts are recorded.</summary>
    public class WebView : View
    {
        public class HitTestResult : Java.Lang.Object
        {
            public HitTestResult(string extra) { Extra = extra; }
            /// <summary>The link's URL, or null when the touch was not on a link.</summary>
            public string Extra { get; }
        }

        readonly List<string> history = new List<string>();
        readonly List<string> scripts = new List<string>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public IDownloadListener DownloadListener { get; private set; }
        public string Url => history.Count == 0 ? null : history[history.Count - 1];
        /// <summary>The scripts run with LoadUrl("javascript:…"), in order.</summary>
        public IReadOnlyList<string> Scripts => scripts;
        /// <summary>The link the user last touched (set by the device), or null.</summary>
        public string TouchedLink { get; set; }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        public void SetDownloadListener(IDownloadListener listener) => DownloadListener = listener;
        public HitTestResult GetHitTestResult() => new HitTestResult(TouchedLink);

        public void LoadUrl(string url)
        {
            if (url == null) return;
            if (url.StartsWith("javascript:")) { scripts.Add(url.Substring(11)); return; }
            history.Add(url);
            Load(url);
        }

        /// <summary>Shows the given page, recorded as a data: URL.</summary>
        public void LoadData(string data, string mimeType, string encoding) => LoadUrl("data:" + mimeType + "," + data);

        /// <summary>The page navigates to <paramref name="url"/> (a link or a redirect): the client may keep it from loading.</summary>
        public void Navigate(string url)
        {
            if (WebViewClient?.ShouldOverrideUrlLoading(this, url) == true) return;
            LoadUrl(url);
        }

        void Load(string url) => new Handler().Post(() =>
        {
            WebViewClient?.OnPageStarted(this, url, null);
            WebViewClient?.OnPageFinished(this, url);
        });

        public bool CanGoBack() => history.Count > 1;
        public void GoBack()
        {
            if (!CanGoBack()) return;
            history.RemoveAt(history.Count - 1);
            Load(Url);
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class JsResult : Java.Lang.Object
    {
        public bool? Confirmed { get; private set; }
        public void Cancel() => Confirmed = false;
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg) => false;
    }

    public interface IDownloadListener : IJavaObject
    {
        void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength);
    }

    /// <summary>Cookies per host, as "name=value; name2=value2".</summary>
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();
        public static CookieManager Instance { get; } = new CookieManager();
        static string Host(string url) => Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : url;
        public void SetCookie(string url, string value)
        {
            var pair = value.Split(';')[0].Split('=', 2);
            if (!cookies.TryGetValue(Host(url), out var jar)) cookies[Host(url)] = jar = new Dictionary<string, string>();
            jar[pair[0].Trim()] = pair.Length > 1 ? pair[1].Trim() : "";
        }
        public string GetCookie(string url) =>
            cookies.TryGetValue(Host(url), out var jar) && jar.Count > 0 ? string.Join("; ", System.Linq.Enumerable.Select(jar, c => c.Key + "=" + c.Value)) : null;
        public void RemoveAllCookie() => cookies.Clear();
        public void RemoveSessionCookie() => cookies.Clear();
        public void Flush() { }
    }

    public class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();
        public void Sync() { }
    }
}
