/*
 * Groups questions by string key under one category. Hidden is a plain field that is left out of
 * JSON and starts as false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class CategoryObject
	{
		public int QcathisId { get; set; }

		public string Name { get; set; }

		public Dictionary<string, QuestionObject> Questions { get; set; }

		[JsonIgnore]
		public bool Hidden = false;
	}
}
