using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The command line editor's model of a comparison: the attributes of its comparison type.
	/// </summary>
	public class ComparisonCmdEditorModel : CmdEditorBuilderModel
	{
		public ComparisonCmdEditorModel(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override IList<string> AttributeKeys => GetParametersOptionsList(((CompareCommandLineParameters)Parameters).ComparisonType);

		/// <summary>
		/// The command, then its attributes, in the line's order.
		/// </summary>
		protected virtual List<string> GetParametersOptionsList(ComparisonType comparisonType)
		{
			return new List<string> { comparisonType == ComparisonType.Schemas ? "schemacompare" : "datacompare", "source", "target", "compoptions", "syncoptions" };
		}
	}
}
