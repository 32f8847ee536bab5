/*
 * Per-section summary: id, title, validity and how many of its questions are invalid.
 */
namespace Leviathan.Core.BL.Models
{
     public class UsSectionSummary
    {
        public long SectionId { get; set; }

        public string SectionTitle { get; set; }

        public bool IsValid { get; set; }

        public int NumberOfInvalidQuestions { get; set; }
    }
}
