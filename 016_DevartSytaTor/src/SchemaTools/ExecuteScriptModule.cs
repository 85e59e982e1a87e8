/*
 * Adds the Execute Script command to the Database menu and as a button on the CRDatabaseMenu bar.
 * When invoked, it opens the provider's ExecuteScriptWizard. RegisterCommands and
 * RegisterCommandHandlers must use the same command name and group, or the command has no handler.
 */
using System;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Database › Execute Script: the provider's script execution wizard on the Database
	/// Explorer's connection (else the provider's default one).
	/// </summary>
	public abstract class ExecuteScriptModule : ModuleBase
	{
		private const string Group = "ExecuteScript";

		private readonly Guid providerId;

		protected ExecuteScriptModule(Guid providerId)
		{
			this.providerId = providerId;
		}

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("ExecuteScript", Group, "Database", SchemaToolsSR.ExecuteScriptMenuText, SchemaToolsSR.ExecuteScriptMenuTooltip, 1305);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ExecuteScript", Group, "CRDatabaseMenu", 2500);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("ExecuteScript", Group, ExecuteScript_Invoke);
		}

		private void ExecuteScript_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection;
			// The explorer's connection is used only if it belongs to this module's provider;
			// otherwise the provider's default is asked for. The ?. further down lets a null
			// connection reach the wizard as a null ConnectionSupport.
			if (connection == null || connection.Provider != providerId)
			{
				connection = ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(providerId);
			}
			// The provider's own container creates the wizard and is passed to it as well.
			IIocContainer container = ServiceManager.GetContainer(providerId);
			ExecuteScriptWizard wizard = container.Resolve<ExecuteScriptWizard>(container);
			wizard.ConnectionSupport = connection?.ConnectionSupport;
			wizard.Execute();
		}
	}
}
