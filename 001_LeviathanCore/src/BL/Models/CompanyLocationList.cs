/*
 * 64-bit total count with a list of CompanyLocation entries.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class CompanyLocationList
	{
		public long Total { get; set; }
		public List<CompanyLocation> Locations { get; set; }
	}
}
