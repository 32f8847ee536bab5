// Stand-in for Android.Net: URIs and the connectivity state (connected unless the device says otherwise).
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) => new Uri(baseUri.text.TrimEnd('/') + "/" + System.Uri.EscapeDataString(pathSegment));

        System.Uri Parsed => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u : null;
        public string Scheme => Parsed?.Scheme;
        public string Host => Parsed?.Host;
        /// <summary>
        /// A text that is not an absolute URI comes back whole as Path, query included; Android's
        /// Uri gives only its path part.
        /// </summary>
        public string Path => Parsed != null ? System.Uri.UnescapeDataString(Parsed.AbsolutePath) : text;
        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; } = true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>Whether the device is online; the device may set it.</summary>
        public static bool Online = true;
        public NetworkInfo ActiveNetworkInfo => Online ? new NetworkInfo() : null;
    }
}
