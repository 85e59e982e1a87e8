using System;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SessionManager
{
	/// <summary>
	/// Database › Session Manager: brings the provider's Session Manager tool window forward on the
	/// Database Explorer's connection (else the provider's default one) and reads its sessions.
	/// </summary>
	internal abstract class SessionManagerModule : ModuleBase
	{
		/// <summary>
		/// Put before the command group's name.
		/// </summary>
		protected virtual string ContextPrefix => string.Empty;

		protected abstract Guid ToolWindowId { get; }

		private string Group => ContextPrefix + "SessionManager";

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("ShowSessionManager", Group, Group, CommonServicesSR.ContextSessionManager, CommonServicesSR.SessionManagerDescription, 919);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ShowSessionManager", Group, "CRDatabaseMenu", 40);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("ShowSessionManager", Group, ShowSessionManager_Invoke);
		}

		private void ShowSessionManager_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			if (!(ServiceManager.ToolWindows.Show(ToolWindowId) is SessionManager manager))
			{
				return;
			}
			IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection;
			if (connection == null || connection.Provider != manager.Provider)
			{
				connection = ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(manager.Provider);
			}
			manager.ConnectionSupport = connection?.ConnectionSupport;
			manager.UpdateManager();
		}
	}
}
