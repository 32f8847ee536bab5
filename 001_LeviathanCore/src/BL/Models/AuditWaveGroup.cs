/*
 * Group of AuditWave items with an id and name; AuditWaveList holds these groups.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class AuditWaveGroup
	{
        public int GroupId { get; set; }
        public string NameOfGroup { get; set; }
		
		public List<AuditWave> Waves { get; set; }
	}
}
