/*
 * Answer option of a certification question with selection and correctness flags.
 */
namespace Leviathan.Core.BL.Models
{
	public class CertificationTestAnswer
	{
		public int Id { get; set; }
		public string Text { get; set; }
		public string Letter { get; set; }
        /// <summary>
        /// Read-only alias that returns Text.
        /// </summary>
        public string AnswerText {get { return Text; }}
		public bool Selected { get; set; }
		public bool Correct { get; set; }
		
	}
}
