using System;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor
{
	public class ConnectivityEvents
	{
		/// <summary>
		/// Asks the user for a new connection of the provider (Database › New Connection…'s dialog,
		/// over owner, the main window when null); the connection made joins the user's ones. Null
		/// when the user cancels.
		/// </summary>
		public IDataConnection CreateConnection(Guid provider, IWin32Window owner)
		{
			using (var dialog = new ConnectionDialog())
			{
				if (dialog.ShowDialog(owner ?? ServiceManager.MainWindow) != DialogResult.OK)
					return null;
				DataConnectionModel model = dialog.Model;
				model.Provider = provider;
				return ServiceManager.GetService<IDataConnectionService>().CreateConnection(model, false);
			}
		}
	}
}
