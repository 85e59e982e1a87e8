using System;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Database › Security Manager: brings the provider's Security Manager tool window forward on
	/// the Database Explorer's connection (else the provider's default one) and reads its
	/// principals.
	/// </summary>
	internal abstract class SecurityManagerModule : ModuleBase
	{
		/// <summary>
		/// Put before the command group's name.
		/// </summary>
		protected virtual string ContextPrefix => string.Empty;

		protected abstract Guid ToolWindowId { get; }

		private string Group => ContextPrefix + "SecurityManager";

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("ShowSecurityManager", Group, Group, DbStringsRes.SecurityManager, DbStringsRes.SecurityManagerDescription, 918);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ShowSecurityManager", Group, "CRDatabaseMenu", 41);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("ShowSecurityManager", Group, ShowSecurityManager_Invoke);
		}

		private void ShowSecurityManager_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			if (!(ServiceManager.ToolWindows.Show(ToolWindowId) is DbSecurityManagerControl manager))
			{
				return;
			}
			IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection;
			if (connection == null || connection.Provider != manager.ProviderId)
			{
				connection = ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(manager.ProviderId);
			}
			manager.ConnectionSupport = connection?.ConnectionSupport;
			manager.UpdateManager();
		}
	}
}
