/*
 * Audit profile bundle: expense data by key, images, report, scheme, guest limit and a
 * forward/back date window.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class AuditProfile
    {
		public Dictionary<string, ExpenseData> Expenses { get; set; }

		public List<ImageData> Images { get; set; }

		public Report Report { get; set; }

		public Scheme Scheme { get; set; }

		public int GuestLimit { get; set; }

		public ProfileDates Dates { get; set; }
	}

	/// <summary>
	/// Both bounds are nullable, so either may be absent.
	/// </summary>
	public class ProfileDates {
		public int? Forward { get; set; }
		public int? Back { get; set; }
	}

	public class Scheme {
		public string Id { get; set; }
		public string Name { get; set; }
	}
}
