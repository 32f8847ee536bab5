using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	/// <summary>
	/// Shows the first MaxShownItems guest names, comma separated, and reports through
	/// LeftItemAmountChanged how many names were left out (zero when all are shown).
	/// </summary>
	public class ShowMoreTextView : TextView
	{
		public const int MaxShownItems = 3;

		public event Action<int> LeftItemAmountChanged;

		public ShowMoreTextView(Context context) : base(context)
		{
		}

		public ShowMoreTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void UpdateText(List<Guest> guests)
		{
			Text = string.Join(", ", guests.Take(MaxShownItems).Select(x => x.Name));
			LeftItemAmountChanged?.Invoke(Math.Max(0, guests.Count - MaxShownItems));
		}
	}
}
