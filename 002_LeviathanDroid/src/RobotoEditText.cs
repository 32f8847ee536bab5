using Android.Content;
using Android.Util;
using Android.Widget;

namespace Leviathan.Droid
{
    /// <summary>
    /// A EditText that layouts declare with a Roboto typeface attribute; the typeface is left as is.
    /// </summary>
    public class RobotoEditText : EditText
    {
        public RobotoEditText(Context context) : base(context)
        {
        }

        public RobotoEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
