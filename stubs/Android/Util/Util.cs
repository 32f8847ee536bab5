// Stand-in for Android.Util: attribute sets, the log, dimensions and display metrics of the stand-in screen.
using System;

namespace Android.Util
{
    /// <summary>The attributes of one element of a layout file.</summary>
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    public static class Log
    {
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine($"{level}/{tag}: {msg}"); return 0; }
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }

    /// <summary>A 720 x 1280 screen at 320 dpi unless the device sets other values.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int HeightPixels { get; set; } = 1280;
        public float Density { get; set; } = 2f;
        public float ScaledDensity { get; set; } = 2f;
        public float Xdpi { get; set; } = 320f;
    }
}
