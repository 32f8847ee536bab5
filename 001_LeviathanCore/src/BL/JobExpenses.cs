/*
 * Nested JSON shapes for a job's expense form. JobExpensesData maps string keys to ExpenseData
 * entries, each with a description, a required flag and a mask. It also lists the ImageData
 * entries and holds the current values as a string-to-string map.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class JobExpenses
	{
		public JobExpensesData Data { get; set; }
	}

	public class JobExpensesData
	{
		public Dictionary<String, ExpenseData> Expenses { get; set; }

		public List<ImageData> Images { get; set; }

		public Dictionary<String, String> CurrentValues { get; set; }
	}

	public class ExpenseData
	{
		public String Description { get; set; }

		public bool Required { get; set; }

		public String Mask { get; set; }
	}

	public class ImageData
	{
		public int imgTemplateID { get; set; }
		public int img_id { get; set; }
		public int compID { get; set; }
		public String description { get; set; }
		public String file_prefix { get; set; }
		public String label { get; set; }
		public String desc_proof { get; set; }
		public String desc_shopper { get; set; }
		/// <summary>
		/// isReqd and compare are ints, not bools.
		/// </summary>
		public int isReqd { get; set; }
		public int compare { get; set; }
		public int lang { get; set; }
		public String url { get; set; }
		public String comments { get; set; }
	}
}
