using System;
using Android.Text.Style;
using Android.Views;

namespace Leviathan.Droid
{
	/// <summary>
	/// A clickable span that raises Click with the view that was clicked.
	/// </summary>
	public class MyClickableSpan : ClickableSpan
	{
		public event Action<View> Click;

		public override void OnClick(View widget)
		{
			Click?.Invoke(widget);
		}
	}
}
