using Android.Content;
using Android.Util;
using Android.Widget;

namespace Leviathan.Droid
{
    /// <summary>
    /// A TextView that layouts declare with a Roboto typeface attribute; the typeface is left as is.
    /// </summary>
    public class RobotoTextView : TextView
    {
        public RobotoTextView(Context context) : base(context)
        {
        }

        public RobotoTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
