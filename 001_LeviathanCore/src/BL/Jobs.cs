/*
 * Job listing result: a total, the list of Job items, and status and info strings.
 */
using System.Collections.Generic;
namespace Leviathan.Core.BL
{
	public class Jobs
    {
		public int Total { get; set; }
		public List<Job> JobList { get; set; }
		public string Status { get; set; }
		public string InfoUrl { get; set; }
		public string ShopperLevelInfoMessage { get; set; }
	}
}
