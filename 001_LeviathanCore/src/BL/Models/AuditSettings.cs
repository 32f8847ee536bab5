/*
 * Per-user audit settings; each flag and option is nullable, so an unset value stays distinct from
 * false or zero.
 */
namespace Leviathan.Core.BL.Models
{
	public class AuditSettings
	{
		public InterfaceLabels InterfaceLabels { get; set; }
        public bool? LockTodayDate { get; set; }
        public int? RequireLocationPresence { get; set; }
		public bool? CanViewRecent { get; set; }
		public bool? TemperatureInF { get; set; }
		public string DateFormat { get; set; }
    }
}
