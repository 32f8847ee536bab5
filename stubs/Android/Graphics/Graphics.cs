// Stand-in for Android.Graphics (+Drawables): colours, typefaces, and bitmaps that keep the encoded image with the size read from its header, or pixels.
using System;
using System.Globalization;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }
        public Color(int r, int g, int b, int a = 255) { ToArgb = (a << 24) | (r << 16) | (g << 8) | b; }
        public int ToArgb { get; }
        public static Color Black => new Color(0, 0, 0);
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only #RRGGBB and #AARRGGBB strings are accepted, and anything else throws; Android's
            // ParseColor also takes colour names such as "red" or "gray".
            if (colorString == null || !colorString.StartsWith("#") || (colorString.Length != 7 && colorString.Length != 9)
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color((int)(colorString.Length == 7 ? value | 0xFF000000 : value));
        }
        public override string ToString() => "#" + ((uint)ToArgb).ToString("X8");
    }

    public enum Format { Unknown = 0 }

    public static class PorterDuff
    {
        public enum Mode { SrcIn = 5 }
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string path) { Path = path; }
        /// <summary>The asset the typeface is named by.</summary>
        public string Path { get; }
        /// <summary>
        /// The asset is never opened, so a missing font file still gives a typeface here, while
        /// Android fails to create one.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
    }

    /// <summary>An image: either the encoded bytes it was read from, or pixels (written out as a BMP file).</summary>
    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg = 0 }
        public enum Config { Argb8888 = 5 }
        readonly byte[] encoded;
        readonly int[] pixels;
        internal Bitmap(byte[] encoded, int width, int height) { this.encoded = encoded; Width = width; Height = height; }
        Bitmap(int width, int height) { pixels = new int[width * height]; Width = width; Height = height; }
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);
        public int Width { get; }
        public int Height { get; }
        public int ByteCount => Width * Height * 4;
        public void EraseColor(Color color) => Array.Fill(pixels, color.ToArgb);
        public void SetPixel(int x, int y, Color color) => pixels[y * Width + x] = color.ToArgb;
        /// <summary>
        /// The format and quality are ignored: a decoded bitmap writes back the bytes it was read
        /// from, and a created one is written as an uncompressed 32-bit BMP, where Android would
        /// encode a JPEG.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (encoded != null) { stream.Write(encoded, 0, encoded.Length); return true; }
            var w = new BinaryWriter(stream);
            w.Write((byte)'B'); w.Write((byte)'M'); w.Write(54 + pixels.Length * 4); w.Write(0); w.Write(54);
            w.Write(40); w.Write(Width); w.Write(-Height); w.Write((short)1); w.Write((short)32); w.Write(0); w.Write(pixels.Length * 4); w.Write(2835); w.Write(2835); w.Write(0); w.Write(0);
            foreach (var p in pixels) w.Write(p);
            w.Flush();
            return true;
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName), opts) : null;
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts) => Decode(data.AsSpan(offset, length).ToArray(), opts);

        /// <summary>Reads the size from a PNG, JPEG or BMP header; other data is not an image (null).</summary>
        static Bitmap Decode(byte[] data, Options opts)
        {
            int width = -1, height = -1;
            // Only PNG, JPEG and BMP headers are recognised, so GIF or WebP data gives null here,
            // although Android decodes those formats.
            if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (var i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + ((data[i + 2] << 8) | data[i + 3]))
                {
                    var marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                }
            }
            else if (data.Length > 26 && data[0] == 'B' && data[1] == 'M')
            {
                width = BitConverter.ToInt32(data, 18);
                height = Math.Abs(BitConverter.ToInt32(data, 22));
            }
            if (opts != null) { opts.OutWidth = width; opts.OutHeight = height; }
            if (width < 0 || opts?.InJustDecodeBounds == true) return null;
            // The size is divided by the sample size as given, whereas Android rounds it down to a
            // power of two: a 300-wide image with a sample size of 3 is 100 wide here and 150 on
            // Android.
            var sample = Math.Max(1, opts?.InSampleSize ?? 1);
            return new Bitmap(data, Math.Max(1, width / sample), Math.Max(1, height / sample));
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
        public void ClearColorFilter() => ColorFilter = null;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }

    /// <summary>A drawable named by its Resource.Drawable id.</summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id) { Id = id; }
        public int Id { get; }
    }
}
