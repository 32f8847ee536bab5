/*
 * Report data: categories keyed by string, several untyped object lists, and a ShowQues map from
 * string keys to ints.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL {
	public class Report
	{
		public string ProfileHisID { get; set; }

		public string Description { get; set; }

		public Dictionary<string,CategoryObject> Categories { get; set; }

		public List<object> Validationerrs { get; set; }

		public List<object> HiddenCats { get; set; }

		public List<Object> HiddenQues { get; set; }

		public List<Object> ShowCats { get; set; }

		public Dictionary<string,int> ShowQues { get; set; }

		public List<Object> AnsweredCats { get; set; }

		public List<Object> AnsweredQues { get; set; }

		/// <summary>
		/// PossibleAns and Answer are typed as object, so Json.NET fills them with whatever JSON
		/// shape arrives, such as JObject or JArray.
		/// </summary>
		public object PossibleAns { get; set; }

		public object Answer { get; set; }
	}
}
