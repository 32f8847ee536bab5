/*
 * Holds two public bool fields, CouldConnect and Response, both false until set.
 */
namespace Leviathan.Core.SL
{
	public class NotificationResponse
	{
		public bool CouldConnect;

		public bool Response;

		public NotificationResponse()
		{
		}
	}
}
