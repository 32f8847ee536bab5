/*
 * Accreditation question text paired with its id, both strings.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
    public class UkAccreditationQuestion
    {
        public string AccreditationId { get; set; }
        public string Question { get; set; }
    }
}
