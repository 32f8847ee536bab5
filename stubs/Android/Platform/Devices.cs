// Stand-in for the device parts the app touches (Android.Provider, Speech, Locations, Media, Hardware): a camera, and a recorder that writes a file of the recorded length, a geocoder over the postal codes in postcodes.csv, the media store's names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public static class InterfaceConsts { public const string Id = "_id"; public const string Data = "_data"; public const string DisplayName = "_display_name"; }
            }
        }

        public static class Video
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/video/media");
                public static class InterfaceConsts { public const string Id = "_id"; public const string Data = "_data"; public const string DisplayName = "_display_name"; }
            }
        }
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraResults = "android.speech.extra.RESULTS";
    }
}

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        public Address(Java.Util.Locale locale) { Locale = locale; }
        public Java.Util.Locale Locale { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
    }

    /// <summary>Finds the addresses in postcodes.csv (postal code, place, latitude, longitude a line) whose postal code or locality the name contains.</summary>
    public class Geocoder : Java.Lang.Object
    {
        static readonly List<Address> known = System.IO.File.ReadLines(System.IO.Path.Combine(AppContext.BaseDirectory, "postcodes.csv"))
            .Where(l => !l.StartsWith("#")).Select(l => l.Split(','))
            .Select(f => new Address(Java.Util.Locale.Default) { PostalCode = f[0], Locality = f[1], Latitude = double.Parse(f[2], CultureInfo.InvariantCulture), Longitude = double.Parse(f[3], CultureInfo.InvariantCulture) }).ToList();
        public Geocoder(Android.Content.Context context) { }

        public IList<Address> GetFromLocationName(string locationName, int maxResults) =>
            known.Where(a => Contains(locationName, a.PostalCode) || Contains(locationName, a.Locality)).Take(maxResults).ToList();
        static bool Contains(string text, string part) => !string.IsNullOrEmpty(part) && text?.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        public Task<IList<Address>> GetFromLocationNameAsync(string locationName, int maxResults) => Task.Run(() => GetFromLocationName(locationName, maxResults));
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Hardware
{
    /// <summary>One back camera; preview and locking only change its state.</summary>
    public class Camera : Java.Lang.Object
    {
        /// <summary>
        /// Always one camera, where Android reports the device's count; Open with any other id
        /// throws a RuntimeException.
        /// </summary>
        public static int NumberOfCameras => 1;
        public static Camera Open() => new Camera();
        public static Camera Open(int cameraId) => cameraId >= 0 && cameraId < NumberOfCameras ? new Camera() : throw new Java.Lang.RuntimeException("no camera " + cameraId);

        Parameters parameters = new Parameters();
        public bool Locked { get; private set; } = true;
        public bool Previewing { get; private set; }
        public int DisplayOrientation { get; private set; }
        /// <summary>
        /// Hands back the camera's own Parameters object, so changes take effect without
        /// SetParameters; Android returns a fresh copy each call, applied only through
        /// setParameters.
        /// </summary>
        public Parameters GetParameters() => parameters;
        public void SetParameters(Parameters p) => parameters = p;
        public void SetDisplayOrientation(int degrees) => DisplayOrientation = degrees;
        public void SetPreviewDisplay(Android.Views.ISurfaceHolder holder) { }
        public void StartPreview() => Previewing = true;
        public void StopPreview() => Previewing = false;
        public void Lock() => Locked = true;
        public void Unlock() => Locked = false;
        /// <summary>
        /// Release only stops the preview and the camera stays usable; on Android any call after
        /// release throws a RuntimeException.
        /// </summary>
        public void Release() => Previewing = false;

        public class Size : Java.Lang.Object
        {
            public Size(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
            public override bool Equals(object obj) => obj is Size s && s.Width == Width && s.Height == Height;
            public override int GetHashCode() => Width * 31 + Height;
        }

        public class Parameters : Java.Lang.Object
        {
            public IList<Size> SupportedPreviewSizes { get; } = new List<Size> { new Size(1280, 720), new Size(640, 480) };
            public Size PreviewSize { get; private set; } = new Size(1280, 720);
            public void SetPreviewSize(int width, int height) => PreviewSize = new Size(width, height);
            public bool IsVideoStabilizationSupported => false;
            public bool VideoStabilization { get; set; }
        }
    }
}

namespace Android.Media
{
    public enum CamcorderQuality { Low = 0, High = 1, V480p = 4, V720p = 5, V1080p = 6 }
    public enum AudioSource { Default = 0, Mic = 1, Camcorder = 5 }
    public enum VideoSource { Default = 0, Camera = 1 }
    public enum MediaRecorderInfo { Unknown = 1, MaxDurationReached = 800, MaxFilesizeReached = 801 }

    public class CamcorderProfile : Java.Lang.Object
    {
        public CamcorderQuality Quality { get; private set; }
        public int VideoFrameWidth { get; private set; }
        public int VideoFrameHeight { get; private set; }
        /// <summary>
        /// Every quality but 1080p is reported as available, whatever the device; Android answers
        /// for the actual camera.
        /// </summary>
        public static bool HasProfile(CamcorderQuality quality) => quality != CamcorderQuality.V1080p;
        public static CamcorderProfile Get(CamcorderQuality quality) => new CamcorderProfile
        {
            Quality = quality,
            VideoFrameWidth = quality == CamcorderQuality.V720p || quality == CamcorderQuality.High ? 1280 : quality == CamcorderQuality.V480p ? 720 : 176,
            VideoFrameHeight = quality == CamcorderQuality.V720p || quality == CamcorderQuality.High ? 720 : quality == CamcorderQuality.V480p ? 480 : 144,
        };
    }

    /// <summary>Records time: Stop writes a file of one byte per millisecond recorded (at most the maximum duration); reaching the maximum tells the info listener.</summary>
    public class MediaRecorder : Java.Lang.Object
    {
        IOnInfoListener listener;
        int maxDuration;
        System.Diagnostics.Stopwatch clock;
        public string OutputFile { get; private set; }
        public bool Recording { get; private set; }
        public void SetOnInfoListener(IOnInfoListener l) => listener = l;
        public void SetCamera(Android.Hardware.Camera camera) { }
        public void SetAudioSource(AudioSource source) { }
        public void SetVideoSource(VideoSource source) { }
        public void SetOrientationHint(int degrees) { }
        public void SetMaxDuration(int maxDurationMs) => maxDuration = maxDurationMs;
        public void SetProfile(CamcorderProfile profile) { }
        public void SetOutputFile(string path) => OutputFile = path;
        public void SetPreviewDisplay(Android.Views.Surface surface) { }
        /// <summary>
        /// Only the output file is checked; the camera, sources and profile set before are all
        /// ignored, unlike Android, which prepares an encoder from them.
        /// </summary>
        public void Prepare() { if (OutputFile == null) throw new Java.Lang.IllegalStateException("no output file"); }
        public void Start()
        {
            Recording = true;
            var started = clock = System.Diagnostics.Stopwatch.StartNew();
            if (maxDuration > 0)
                new Android.OS.Handler().PostDelayed(() => { if (Recording && clock == started) listener?.OnInfo(this, MediaRecorderInfo.MaxDurationReached, 0); }, maxDuration);
        }
        public void Stop()
        {
            if (!Recording) throw new Java.Lang.RuntimeException("stop called before start");
            Recording = false;
            var ms = clock.ElapsedMilliseconds;
            // The file is all zero bytes, not encoded media as Android's recorder writes; for
            // example 2500 ms recorded with a 2000 ms maximum gives 2000 bytes.
            System.IO.File.WriteAllBytes(OutputFile, new byte[maxDuration > 0 ? Math.Min(ms, maxDuration) : ms]);
        }
        public void Reset() { Recording = false; OutputFile = null; }
        public void Release() => Reset();

        public interface IOnInfoListener : Android.Runtime.IJavaObject { void OnInfo(MediaRecorder mr, MediaRecorderInfo what, int extra); }
    }
}

namespace Android.InputMethodServices { public class Keyboard : Java.Lang.Object { } }
namespace Android.Renderscripts { public class RenderScript : Java.Lang.Object { } }
