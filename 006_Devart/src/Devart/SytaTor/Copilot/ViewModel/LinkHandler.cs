using System.Diagnostics;

namespace Devart.SytaTor.Copilot.ViewModel
{
	/// <summary>
	/// Opens the links of the conversation in the user's browser.
	/// </summary>
	public class LinkHandler
	{
		public void Open(string link)
		{
			Process.Start(link);
		}
	}
}
