/*
 * Named wave with a visit number, grouped under AuditWaveGroup.
 */
namespace Leviathan.Core.BL.Models
{
	public class AuditWave
    {
		public string Name { get; set; }
		public int VisitNum { get; set; }
	}
}
