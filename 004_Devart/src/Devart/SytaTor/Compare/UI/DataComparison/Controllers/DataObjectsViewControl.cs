using System.Windows.Forms;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The view of a data comparison's objects. Registered for the provider; nothing opens it.
	/// </summary>
	public class DataObjectsViewControl : UserControl
	{
	}
}
