using System;

namespace Leviathan.Core.BL
{
	/// <summary>
	/// Latitude and Longitude are kept as strings, so parse them before doing any maths.
	/// </summary>
	public class Area
	{
		public String ID { get; set; }

		public String Latitude { get; set; }

		public String Longitude { get; set; }

		/// <summary>
		/// E.g Barnes = SW13, Marbles = WC2R (UK)
		/// </summary>
		public String PostCode { get; set; }

		/// <summary>
		/// bit. true = Home, false = that's where you are now
		/// </summary>
		public Boolean IsHome { get; set; }

		public String Name { get; set; }
	}
}
