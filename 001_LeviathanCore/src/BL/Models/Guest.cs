/*
 * Guest with name and id; Selected is excluded from JSON.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
	public class Guest
	{
		public string Name { get; set; }
		public string Id { get; set; }

		[JsonIgnore]
		public bool Selected { get; set; }
	}
}
