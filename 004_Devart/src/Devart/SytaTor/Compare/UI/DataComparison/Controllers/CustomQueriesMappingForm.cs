using System.Windows.Forms;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The dialog mapping a data comparison's custom queries. Registered for the provider; nothing opens it.
	/// </summary>
	public class CustomQueriesMappingForm : Form
	{
	}
}
