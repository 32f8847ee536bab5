// Stand-in for SignaturePad: a pad that keeps the points touched on it and draws them into a bitmap.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace SignaturePad
{
    public class SignaturePadView : RelativeLayout
    {
        readonly List<System.Drawing.PointF> points = new List<System.Drawing.PointF>();

        public SignaturePadView(Context context) : this(context, null)
        {
        }

        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SignaturePrompt = new TextView(context) { Text = "X" };
            Caption = new TextView(context);
            ClearLabel = new TextView(context) { Text = "Clear" };
            ClearLabel.Click += (sender, e) => points.Clear();
            Touch += (sender, e) => points.Add(new System.Drawing.PointF(e.Event.GetX(), e.Event.GetY()));
            AddView(SignaturePrompt);
            AddView(Caption);
            AddView(ClearLabel);
        }

        public TextView SignaturePrompt { get; }
        public TextView Caption { get; }
        public TextView ClearLabel { get; }
        public Color BackgroundColor { get; set; }
        public Color StrokeColor { get; set; }
        public Color SignatureLineColor { get; set; }
        public float StrokeWidth { get; set; }
        public System.Drawing.PointF[] Points => points.ToArray();

        /// <summary>
        /// One pixel of strokeColor per point on fillColor; cropped to the points, or else from the
        /// pad's corner. Null when nothing was drawn.
        /// </summary>
        public Bitmap GetImage(Color strokeColor, Color fillColor, bool shouldCrop, bool keepAspectRatio)
        {
            if (points.Count == 0)
                return null;

            int left = shouldCrop ? (int)points.Min(p => p.X) : 0;
            int top = shouldCrop ? (int)points.Min(p => p.Y) : 0;
            var bitmap = Bitmap.CreateBitmap((int)points.Max(p => p.X) - left + 1, (int)points.Max(p => p.Y) - top + 1, Bitmap.Config.Argb8888);
            bitmap.EraseColor(fillColor);
            foreach (var p in points)
                bitmap.SetPixel((int)p.X - left, (int)p.Y - top, strokeColor);
            return bitmap;
        }
    }
}

namespace SignaturePad.Android
{
    // Only named by a using; the namespace needs a type to exist.
    internal static class AndroidNamespace { }
}
