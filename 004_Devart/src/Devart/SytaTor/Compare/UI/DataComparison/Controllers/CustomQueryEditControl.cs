using System.Windows.Forms;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The editor of a data comparison's custom query. Registered for the provider; nothing opens it.
	/// </summary>
	public class CustomQueryEditControl : UserControl
	{
	}
}
