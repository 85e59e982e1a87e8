/*
 * Wires the connections and the Database Explorer into the shell. ConnectionsRegistration puts the
 * connection and explorer services in the root container and the Oracle services in a child
 * container keyed by the Oracle provider id. The commands below later fetch that child container
 * by a connection's provider to resolve those services. DatabaseExplorerModule adds the New
 * Connection and Find in Database Explorer commands and their handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.SqlSearch.Provider;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor
{
	/// <summary>
	/// GetExports hands the shell these three types.
	/// </summary>
	internal class ConnectionsExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(ConnectionsRegistration), typeof(DatabaseExplorerModule), typeof(DatabaseExplorer) };
	}

	/// <summary>
	/// The connections and the explorer for every part; the Oracle provider's services in its
	/// child container.
	/// </summary>
	[IocRegistration]
	internal class ConnectionsRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<DataConnectionService, IDataConnectionService>();
			builder.RegisterSingletone<ExplorerService, IExplorerService>();
			// Services registered on this builder are resolved through the container made for
			// Constants.OracleProviderId, as FindInDbExplorer_Invoke does through
			// ServiceManager.GetContainer.
			IIocContainerBuilder oracle = builder.CreateContainer(Constants.OracleProviderId);
			oracle.Register<OracleDataConnectionSupport, IDataConnectionSupport>();
			oracle.Register<OracleSchemaObjectNameConverter, ISchemaObjectNameConverter>();
			oracle.Register<LockConnectionContext, LockConnectionContext>();
			oracle.Register<OracleServerInformation, IServerInformation>();
		}
	}

	/// <summary>
	/// Database › New Connection…: the new connection joins the user's ones.
	/// </summary>
	[Module("9C4A7E21-3F5B-4D8C-B6E0-2A1F7D9C3E54", false)]
	internal class DatabaseExplorerModule : ModuleBase
	{
		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup("DatabaseExplorer");
			commands.Add("NewConnection", "DatabaseExplorer", "Database", "New Connection...", "Creates a database connection", -1);
			// Puts the New Connection button in the bar CRDatabaseMenu at position 10; Find in
			// Database Explorer gets no bar control here.
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "NewConnection", "DatabaseExplorer", "CRDatabaseMenu", 10);
			commands.Add("FindInDbExplorer", "DatabaseExplorer", "Database", "Find in Database Explorer", "Selects the object's node in the Database Explorer", -1);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("NewConnection", "DatabaseExplorer", NewConnection_Invoke);
			// The status callback shows and enables the command only for an OracleDbObject that
			// has connection support, which is why the handler can cast and dereference without
			// checks.
			CommandTarget.RegisterCommandHandlers("FindInDbExplorer", "DatabaseExplorer", FindInDbExplorer_Invoke,
				(ICommand command, ref CommandStatus status, object instance) => command.Visible = command.Enabled = (instance as OracleDbObject)?.ConnectionSupport != null);
		}

		/// <summary>
		/// An object made from its name (not a node) is selected as the node of its folder.
		/// </summary>
		private void FindInDbExplorer_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			var dbObject = (OracleDbObject)instance;
			IIocContainer container = ServiceManager.GetContainer(dbObject.ConnectionSupport.Provider);
			// The object's owner, name and type are rebuilt as a DbObjectInfo; the provider looks
			// up the explorer's own object for it, and the explorer service then selects that
			// object.
			var info = new DbObjectInfo(dbObject.Owner, null, dbObject.Name, dbObject.ObjectType, null, null, container.Resolve<ISchemaObjectNameConverter>());
			ServiceManager.GetService<IExplorerService>().Select(container.Resolve<IDbObjectProvider>().GetObject(dbObject.ConnectionSupport, info));
		}

		private void NewConnection_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			using (var dialog = new ConnectionDialog())
			{
				// The connection is created only on OK; the dialog is disposed in either case.
				if (dialog.ShowDialog(ServiceManager.MainWindow) == DialogResult.OK)
					ServiceManager.GetService<IDataConnectionService>().CreateConnection(dialog.Model, false);
			}
		}
	}
}
