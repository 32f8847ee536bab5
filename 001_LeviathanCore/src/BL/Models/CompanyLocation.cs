/*
 * Company location with id, name, address and description; coordinates are nullable, so a location
 * may lack a position.
 */
using Leviathan.Core.BL.Managers;

namespace Leviathan.Core.BL.Models
{
	public class CompanyLocation
	{
        public long Id { get; set; }
		public string Name { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
		public double? Longitude { get; set; }
		public double? Latitude { get; set; }
	}
}
