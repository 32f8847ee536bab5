/*
 * Page of audit profiles with a 64-bit total beside the list.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class AuditProfileList
	{
		public long Total { get; set; }
        public List<AuditProfile> Profiles { get; set; }
		
	}
}
