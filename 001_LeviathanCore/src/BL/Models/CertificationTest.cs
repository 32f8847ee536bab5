/*
 * Certification test with description, client name, manual URL and its questions, each holding its
 * answer options.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class CertificationTest
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string ClientName { get; set; }
		public List<CertificationTestQuestion> Questions { get; set; }
        public string ManualUrl { get; set; }
    }
}
