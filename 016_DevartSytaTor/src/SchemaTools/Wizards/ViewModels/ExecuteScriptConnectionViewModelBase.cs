using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Wizards.ViewModels
{
	/// <summary>
	/// What a script's connection is chosen from: the user's connections of the provider, and the
	/// databases (schemas) of the one chosen, read from its server.
	/// </summary>
	public abstract class ExecuteScriptConnectionViewModelBase
	{
		protected ExecuteScriptConnectionViewModelBase(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		protected abstract Guid ProviderId { get; }

		public IList<IDataConnection> Connections => ServiceManager.GetService<IDataConnectionService>().Where(c => c.Provider == ProviderId).ToList();

		/// <summary>
		/// The databases of the connection, by name.
		/// </summary>
		public abstract IList<string> GetDatabases(IDataConnectionSupport connectionSupport);
	}
}
