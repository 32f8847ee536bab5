/*
 * Pairs an endpoint key with a raw response string.
 */
namespace Leviathan.Core.BL.Models
{
	public class MockResponseObject
    {
		public string EndpointKey { get; set; }
		public string Response { get; set; }
	}
}
