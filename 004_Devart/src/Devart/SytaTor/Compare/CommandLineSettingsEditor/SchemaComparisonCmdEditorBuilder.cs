using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The "save as command line" editor of /schemacompare.
	/// </summary>
	public class SchemaComparisonCmdEditorBuilder : ComparisonCmdEditorBuilder
	{
		public SchemaComparisonCmdEditorBuilder(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
		}
	}
}
