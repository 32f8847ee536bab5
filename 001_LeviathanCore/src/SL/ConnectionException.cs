/*
 * An exception type with only a parameterless constructor, so it carries no message.
 */
using System;

namespace Leviathan.Core.SL
{
	public class ConnectionException : Exception
	{
		public ConnectionException()
		{
		}
	}
}
