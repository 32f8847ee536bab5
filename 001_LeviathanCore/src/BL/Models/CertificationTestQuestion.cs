/*
 * Certification question with a number, a type id and name, and its CertificationTestAnswer
 * options; CertificationTest holds a list of these.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
	public class CertificationTestQuestion
	{
		public int Id { get; set; }
		public string Text { get; set; }
		public int TypeId { get; set; }
		public string TypeName { get; set; }
        public int Number { get; set; }
		public List<CertificationTestAnswer> Answers { get; set; }
	}
}
