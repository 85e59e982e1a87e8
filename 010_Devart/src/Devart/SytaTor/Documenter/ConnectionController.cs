using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The user's connections of the provider (IDataConnectionService).
	/// </summary>
	public class ConnectionController : IConnectionController
	{
		public IEnumerable<IDataConnection> GetConnections(Guid provider)
		{
			return ServiceManager.GetService<IDataConnectionService>().Where(c => c.Provider == provider).ToList();
		}
	}
}
