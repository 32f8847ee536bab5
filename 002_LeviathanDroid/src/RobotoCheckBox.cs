using Android.Content;
using Android.Util;
using Android.Widget;

namespace Leviathan.Droid
{
    /// <summary>
    /// A CheckBox that layouts declare with a Roboto typeface attribute; the typeface is left as is.
    /// </summary>
    public class RobotoCheckBox : CheckBox
    {
        public RobotoCheckBox(Context context) : base(context)
        {
        }

        public RobotoCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
