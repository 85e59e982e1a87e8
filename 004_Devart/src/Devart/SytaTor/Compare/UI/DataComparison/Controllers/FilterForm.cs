using System.Windows.Forms;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The dialog filtering a data comparison's rows. Registered for the provider; nothing opens it.
	/// </summary>
	public class FilterForm : Form
	{
	}
}
