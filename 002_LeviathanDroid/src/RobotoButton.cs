using Android.Content;
using Android.Util;
using Android.Widget;

namespace Leviathan.Droid
{
    /// <summary>
    /// A Button that layouts declare with a Roboto typeface attribute; the typeface is left as is.
    /// </summary>
    public class RobotoButton : Button
    {
        public RobotoButton(Context context) : base(context)
        {
        }

        public RobotoButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
