/*
 * Holds one place entry: an integer type plus name, two address lines, distance and price, all
 * stored as text.
 */
using Android.Support.V7.Widget;
using Android.Media;
using Android.Widget;



namespace Leviathan.Droid
{
    public class ItemPlace
    {
		public int placeType { get; set; }
		public string placeName { get; set; }
		public string placeAddress1 { get; set; }
		public string placeAddress2 { get; set; }
		public string placeDistance { get; set; }
		public string placePrice { get; set; }
	}
}
