/*
 * Keeps the current audit settings in a static instance that Set replaces, copying fields from
 * AuditSettings; until Set runs, Get returns an instance with every value null.
 */
using Leviathan.Core.BL.Models;

namespace Leviathan.Core
{
    public class AuditorConfiguration
    {
        public static AuditorConfiguration Get { get; private set; } = new AuditorConfiguration();

        public static void Set(AuditSettings auditSettings)
        {
            // A null argument throws inside the constructor before this assignment, so Get keeps
            // its earlier value.
            Get = new AuditorConfiguration(auditSettings);
        }

        public AuditorConfiguration()
        {
        }

        public AuditorConfiguration(AuditSettings auditSettings)
        {
            ForceDate = auditSettings.LockTodayDate;
            LocationPresence = auditSettings.RequireLocationPresence;
            // Inverts CanViewRecent and keeps null as null: true gives false, false gives true.
            HideRecentUploaded = auditSettings.CanViewRecent == null ? default(bool?) : !auditSettings.CanViewRecent.Value;
            TemperatureInF = auditSettings.TemperatureInF;
            DateFormat = auditSettings.DateFormat;
            InterfaceLabels = auditSettings.InterfaceLabels;
        }

        public bool? ForceDate { get; set; }
        public int? LocationPresence { get; set; }
        public bool? HideRecentUploaded { get; set; }
        public bool? TemperatureInF { get; set; }
        public string DateFormat { get; set; }
        public InterfaceLabels InterfaceLabels { get; set; }
    }
}
