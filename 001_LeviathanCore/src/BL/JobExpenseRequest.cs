/*
 * Expense answers held in a public field, which Json.NET writes under the name "answers".
 */
using System.Collections.Generic;
using ModernHttpClient;
using System.Net.Http;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class JobExpenseRequest
	{
		public Dictionary<string, object> answers;
	}
}
