/*
 * Wrapper whose only member is a Report under Data.
 */
namespace Leviathan.Core.BL {
	public class ReportData {
		public Report Data { get; set; }
	}
}
