/*
 * Times for one weekday: two in and two out values, all kept as strings with no parsing here.
 */
namespace Leviathan.Core.BL.Models
{
	public class LocationTime
	{
		public string Weekday { get; set; }
		public string TimeIn1 { get; set; }
		public string TimeIn2 { get; set; }
		public string TimeOut1 { get; set; }
		public string TimeOut2 { get; set; }
	}
}
