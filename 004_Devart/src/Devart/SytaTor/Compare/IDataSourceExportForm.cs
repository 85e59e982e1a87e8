using System.Windows.Forms;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The dialog that writes a snapshot of a database's schema.
	/// </summary>
	public interface IDataSourceExportForm
	{
		DialogResult ShowDialog(IWin32Window owner);
	}
}
