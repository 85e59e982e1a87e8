/*
 * Shell module for Oracle schema comparison, tied to the SchemaComparer feature. Registering
 * commands adds the schema compare commands for the Oracle UI constants, passing whether the
 * shell's IdeType is Vs. Attaching creates the schema compare command handlers for the module's
 * CommandTarget.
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
	[Module("CE883CB7-1FE5-4428-9128-1834CA86032F", false, Feature = "SchemaComparer")]
	[System.Runtime.InteropServices.Guid("CE883CB7-1FE5-4428-9128-1834CA86032F")]
	class OracleSchemaCompareModule : ModuleBase
	{
		/// <summary>
		/// Keeps a reference to the handlers created in Attach for as long as the module lives.
		/// </summary>
		private SchemaCompareModuleCommandHandlers moduleCommandHandlers;
		
		public override void RegisterCommands(ICommandsIntegration commands)
		{
			base.RegisterCommands(commands);
			CompareUI.AddSchemaCompareCommands(OracleSchemaCompareUIConsts.Instance, ServiceManager.Shell.IdeType == IdeType.Vs, commands, true);
		}
		
		public override void Attach(IShellIntegration shellIntegration)
		{
			base.Attach(shellIntegration);
			moduleCommandHandlers = new SchemaCompareModuleCommandHandlers(CommandTarget, OracleSchemaCompareUIConsts.Instance);
		}
	}
}
