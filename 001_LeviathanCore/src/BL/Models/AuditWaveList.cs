/*
 * Total count plus the wave groups, each holding its own waves.
 */
using System.Collections.Generic;
namespace Leviathan.Core.BL.Models
{
	public class AuditWaveList
	{
		public long Total { get; set; }
        public List<AuditWaveGroup> WaveGroups { get; set; }
	}
}
