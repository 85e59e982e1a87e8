/*
 * Adds an AI Assistant button to the Tools menu and handles its command. The handler finds the
 * exported tool window type that derives from CopilotToolWindow, shows that window by the Guid in
 * its ToolWindowAttribute, and picks a connection. It then starts the window's assistant without
 * awaiting it, because ShowAssistantAsync catches and reports its own failures.
 */
using System;
using System.Linq;
using System.Reflection;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Copilot.View;

namespace Devart.SytaTor.Copilot
{
	/// <summary>
	/// Tools › AI Assistant: brings the assistant's tool window forward on the Database Explorer's
	/// connection (else the default one); the window signs in to the service.
	/// </summary>
	public abstract class CopilotModule : ModuleBase
	{
		private const string Group = "Copilot";

		private readonly IIocContainer container;

		protected CopilotModule(IIocContainer container)
		{
			this.container = container;
		}

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			// Adds the ShowCopilot command to the Copilot group, with the window caption as its
			// text. RegisterCommandHandlers binds the handler to the same name and group.
			commands.Add("ShowCopilot", Group, Group, CopilotSR.CopilotWindowCaption, CopilotSR.ShowCopilotDescription, 4700);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "ShowCopilot", Group, "ToolsMenu", 50);
		}

		protected override void RegisterCommandHandlers()
		{
			CommandTarget.RegisterCommandHandlers("ShowCopilot", Group, ShowCopilot_Invoke);
		}

		private void ShowCopilot_Invoke(ICommand command, ref CommandStatus status, object instance)
		{
			// Takes the first exported type that is CopilotToolWindow or derives from it. If no
			// such type is exported, nothing is shown.
			Type windowType = ServiceManager.Exports.FirstOrDefault(t => typeof(CopilotToolWindow).IsAssignableFrom(t));
			// The window is used only if Show returns a CopilotToolWindow; any other result ends
			// the command silently.
			if (windowType == null || !(ServiceManager.ToolWindows.Show(new Guid(windowType.GetCustomAttribute<ToolWindowAttribute>().Id)) is CopilotToolWindow window))
			{
				return;
			}
			// Uses the Database Explorer's current connection first. If there is none, it uses the
			// default connection of the Oracle provider, and it may still be null.
			IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection
				?? ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(Constants.OracleProviderId);
			// A null connection passes null through, and the window then shows its no-connection
			// text.
			_ = window.ShowAssistantAsync(connection?.ConnectionSupport);
		}
	}
}
