using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The comparison commands of a provider: File › New Schema Comparison, New Schema Snapshot (a
	/// schema's snapshot file, which a comparison takes as a side) and New Data Comparison (under
	/// Visual Studio, in its Tools menu); the modules' command handlers run them.
	/// </summary>
	public static class CompareUI
	{
		public const string NewSchemaComparisonCommand = "NewSchemaComparison";
		public const string NewDataComparisonCommand = "NewDataComparison";
		public const string NewSchemaSnapshotCommand = "NewSchemaSnapshot";

		public static void AddSchemaCompareCommands(CompareUIConsts consts, bool vs, ICommandsIntegration commands, bool addToMenu)
		{
			AddCommand(consts, vs, commands, addToMenu, NewSchemaComparisonCommand, CompareSR.NewSchemaComparison, CompareSR.NewSchemaComparisonDescription, 16);
			AddCommand(consts, vs, commands, addToMenu, NewSchemaSnapshotCommand, CompareSR.NewSchemaSnapshot, CompareSR.NewSchemaSnapshotDescription, 16);
		}

		public static void AddDataCompareCommands(CompareUIConsts consts, bool vs, ICommandsIntegration commands, bool addToMenu)
		{
			AddCommand(consts, vs, commands, addToMenu, NewDataComparisonCommand, CompareSR.NewDataComparison, CompareSR.NewDataComparisonDescription, 17);
		}

		private static void AddCommand(CompareUIConsts consts, bool vs, ICommandsIntegration commands, bool addToMenu, string name, string text, string description, int order)
		{
			commands.AddGroup(consts.CommandGroup);
			commands.Add(name, consts.CommandGroup, "File", text, description, -1);
			if (addToMenu)
			{
				ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, name, consts.CommandGroup, vs ? "ToolsMenu" : "FileMenu", order);
			}
		}
	}
}
