/*
 * Rating of an answer to a question, tagged with a license id.
 */
namespace Devart.SytaTor.Copilot.Client
{
	public class FeedbackRequest
	{
		public string Question { get; set; }
		public string Answer { get; set; }
		public bool IsPositive { get; set; }
		public string LicenseId { get; set; }
    }
}
