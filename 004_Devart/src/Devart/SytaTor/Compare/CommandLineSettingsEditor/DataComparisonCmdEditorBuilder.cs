using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The "save as command line" editor of /datacompare.
	/// </summary>
	public class DataComparisonCmdEditorBuilder : ComparisonCmdEditorBuilder
	{
		public DataComparisonCmdEditorBuilder(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
		}
	}
}
