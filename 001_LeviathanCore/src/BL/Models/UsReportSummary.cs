/*
 * Report overview for review: project name, spell-check and final-review completion, image state,
 * overall validity and per-section summaries.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
    public class UsReportSummary
    {
        public string ProjectName { get; set; }

        public bool SpellCheckComplete { get; set; }

        public bool FinalReviewComplete { get; set; }

        public bool HasUnlinkedImages { get; set; }

        public List<UsSectionSummary> Sections { get; set; }

        public bool IsValid { get; set; }

        public bool HasImages { get; set; }
    }

    
}
