using System.Collections.Generic;

namespace Devart.SytaTor.UI.Interfaces
{
	/// <summary>
	/// What a database destination control offers: the user's connections of its provider, and
	/// whether it shows a database to choose.
	/// </summary>
	public interface IDatabaseDestinationPresenter
	{
		IEnumerable<IDataConnection> GetConnections();

		bool DatabaseVisible { get; }
	}
}
