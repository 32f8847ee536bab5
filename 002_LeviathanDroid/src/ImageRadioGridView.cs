using Android.Content;
using Android.Util;
using Android.Widget;

namespace Leviathan.Droid
{
	/// <summary>
	/// The grid of image answers of an image radio question; its adapter and item clicks are
	/// the GridView's own.
	/// </summary>
	public class ImageRadioGridView : GridView
	{
		public ImageRadioGridView(Context context) : base(context)
		{
		}

		public ImageRadioGridView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
