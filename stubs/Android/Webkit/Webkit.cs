// Stand-in for Android.Webkit: a web view that loads pages over HTTP, keeps their forms and links, runs the two statement forms of the app's scripts and calls its clients back; cookies kept per host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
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

    /// <summary>
    /// Loads pages over HTTP (cookies through <see cref="CookieManager"/>), keeps the forms, fields and links of a page,
    /// follows redirects and tells its client of each page; an answer that is no page goes to the download listener.
    /// A script runs only as statements $('#id').val("text") and $('#id').click(): a click submits the element's
    /// form or follows its link (the last click wins, once the script has run). A page's own script runs only as alert("text"),
    /// which reaches the chrome client once the page has loaded.
    /// </summary>
    public class WebView : View
    {
        public class HitTestResult : Java.Lang.Object
        {
            public HitTestResult(string extra) { Extra = extra; }
            /// <summary>The link's URL, or null when the touch was not on a link.</summary>
            public string Extra { get; }
        }

        /// <summary>An input, link or form of the page: its attributes, its text and the form it sits in.</summary>
        class Element
        {
            public string Tag, Text;
            public Dictionary<string, string> Attributes;
            public Element Form;
            public string this[string name] => Attributes.TryGetValue(name, out var v) ? v : null;
        }

        const string UserAgent = "Mozilla/5.0 (Linux; Android) WebView stand-in";
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly List<string> history = new List<string>();
        readonly List<string> scripts = new List<string>();
        List<Element> elements = new List<Element>();
        readonly List<string> alerts = new List<string>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public IDownloadListener DownloadListener { get; private set; }
        public string Url => history.Count == 0 ? null : history[history.Count - 1];
        public string Title { get; private set; }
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
            if (!url.StartsWith("javascript:")) { Load(url, null, false); return; }
            scripts.Add(url.Substring(11));
            Action click = null;
            foreach (Match m in Regex.Matches(url, @"\$\('#([^']+)'\)\.(val|click)\((?:""((?:[^""\\]|\\.)*)"")?\)"))
                if (elements.Find(e => e["id"] == m.Groups[1].Value) is Element e)
                {
                    if (m.Groups[2].Value == "val") e.Attributes["value"] = Regex.Unescape(m.Groups[3].Value);
                    else click = Click(e) ?? click;
                }
            click?.Invoke();
        }

        /// <summary>Shows the given page, recorded as a data: URL.</summary>
        public void LoadData(string data, string mimeType, string encoding) => LoadUrl("data:" + mimeType + "," + data);

        /// <summary>The page navigates to <paramref name="url"/> (a link or a redirect): the client may keep it from loading.</summary>
        public void Navigate(string url)
        {
            if (WebViewClient?.ShouldOverrideUrlLoading(this, url) == true) return;
            LoadUrl(url);
        }

        /// <summary>The user taps the page's link with this text or id; false if the page has none.</summary>
        internal bool TapLink(string textOrId)
        {
            var link = elements.Find(e => e.Tag == "a" && (e.Text == textOrId || e["id"] == textOrId));
            Click(link)?.Invoke();
            return link != null;
        }

        /// <summary>What clicking the element does: submit its form (with its own name and value), follow its link, or nothing.</summary>
        Action Click(Element e)
        {
            if (e == null || Url == null) return null;
            var from = new System.Uri(Url);
            if (e.Tag == "a" && e["href"] != null) return () => Navigate(new System.Uri(from, e["href"]).AbsoluteUri);
            if (e.Form == null || e["type"] != "submit") return null;
            var fields = elements.Where(f => f.Form == e.Form && f["name"] != null && (f["type"] != "submit" || f == e))
                .Select(f => Uri.EscapeDataString(f["name"]) + "=" + Uri.EscapeDataString(f["value"] ?? ""));
            var action = new System.Uri(from, e.Form["action"] ?? from.AbsoluteUri).AbsoluteUri;
            return e.Form["method"]?.ToLowerInvariant() == "post" ? () => Load(action, string.Join("&", fields), false)
                : () => Load(action.Split('?')[0] + "?" + string.Join("&", fields), null, false);
        }

        /// <summary>Fetches the page (a data: URL holds it), follows a redirect, hands any other answer than a page to the download listener.</summary>
        async void Load(string url, string form, bool back)
        {
            // As on a device, a page loads after the call that asked for it has returned, even when the answer is at hand at once.
            await Task.Yield();
            var html = url.StartsWith("data:") ? url.Substring(url.IndexOf(',') + 1) : null;
            if (html == null)
            {
                HttpResponseMessage response;
                using (var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url))
                {
                    request.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
                    if (CookieManager.Instance.GetCookie(url) is string cookie) request.Headers.TryAddWithoutValidation("Cookie", cookie);
                    if (form != null) request.Content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
                    try { response = await http.SendAsync(request); }
                    catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) { return; }
                }
                using (response)
                {
                    if (response.Headers.TryGetValues("Set-Cookie", out var cookies))
                        foreach (var c in cookies) CookieManager.Instance.SetCookie(url, c);
                    var type = response.Content.Headers.ContentType?.MediaType ?? "text/html";
                    if (response.Headers.Location != null) { Navigate(new System.Uri(new System.Uri(url), response.Headers.Location).AbsoluteUri); return; }
                    if (type != "text/html")
                    {
                        DownloadListener?.OnDownloadStart(url, UserAgent, response.Content.Headers.ContentDisposition?.ToString(), type, response.Content.Headers.ContentLength ?? -1);
                        return;
                    }
                    html = await response.Content.ReadAsStringAsync();
                }
            }
            Parse(html);
            if (!back) history.Add(url);
            WebViewClient?.OnPageStarted(this, url, null);
            WebViewClient?.OnPageFinished(this, url);
            foreach (var message in alerts) WebChromeClient?.OnJsAlert(this, url, message, new JsResult());
        }

        void Parse(string html)
        {
            (elements, Title) = (new List<Element>(), null);
            alerts.Clear();
            Element form = null;
            foreach (Match m in Regex.Matches(html, @"<(/?\w+)([^>]*)>([^<]*)"))
            {
                var tag = m.Groups[1].Value.ToLowerInvariant();
                var text = WebUtility.HtmlDecode(m.Groups[3].Value.Trim());
                if (tag == "title") Title = text;
                if (tag == "script") alerts.AddRange(Regex.Matches(text, @"alert\(""((?:[^""\\]|\\.)*)""\)").Select(a => Regex.Unescape(a.Groups[1].Value)));
                if (tag == "/form") form = null;
                if (tag != "form" && tag != "input" && tag != "a") continue;
                var e = new Element { Tag = tag, Text = text, Form = form, Attributes = new Dictionary<string, string>() };
                foreach (Match a in Regex.Matches(m.Groups[2].Value, @"([\w-]+)=""([^""]*)""")) e.Attributes[a.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(a.Groups[2].Value);
                if (tag == "form") form = e;
                elements.Add(e);
            }
        }

        public bool CanGoBack() => history.Count > 1;
        public void GoBack()
        {
            if (!CanGoBack()) return;
            history.RemoveAt(history.Count - 1);
            Load(Url, null, true);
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
