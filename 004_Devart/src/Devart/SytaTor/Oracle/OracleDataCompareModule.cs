/*
 * Shell module for Oracle data comparison, tied to the DataComparer feature. Registering commands
 * adds the data compare commands for the Oracle UI constants, passing whether the shell's IdeType
 * is Vs. Attaching creates the data compare command handlers for the module's CommandTarget.
 */
using System;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.ComponentModel;
using Devart.Shell.Integration;
using Devart.Shell.Common;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Oracle;

namespace Devart.SytaTor.Oracle
{
	[Module("74678499-4552-47ce-9AE8-88BDE89D7E70", false, Feature = "DataComparer")]
	[System.Runtime.InteropServices.Guid("74678499-4552-47ce-9AE8-88BDE89D7E70")]
	public class OracleDataCompareModule : ModuleBase
	{
		/// <summary>
		/// Keeps a reference to the handlers created in Attach for as long as the module lives.
		/// </summary>
		private DataCompareModuleCommandHandlers moduleCommandHandlers;
		
		public override void RegisterCommands(ICommandsIntegration commands)
		{
			base.RegisterCommands(commands);
			CompareUI.AddDataCompareCommands(OracleDataCompareUIConsts.Instance, ServiceManager.Shell.IdeType == IdeType.Vs, commands, true);
		}
		
		public override void Attach(IShellIntegration shellIntegration)
		{
			base.Attach(shellIntegration);
			moduleCommandHandlers = new DataCompareModuleCommandHandlers(CommandTarget, OracleDataCompareUIConsts.Instance);
		}
	}
}
