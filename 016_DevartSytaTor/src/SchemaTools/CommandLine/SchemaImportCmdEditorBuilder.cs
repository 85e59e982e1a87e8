using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The "save as command line" editor of /schemaimport: /execute's attributes, written by the
	/// provider's SchemaImportCommandLineGenerator.
	/// </summary>
	public class SchemaImportCmdEditorBuilder : ExecuteCmdEditorBuilder
	{
		public SchemaImportCmdEditorBuilder(IIocContainer container, ExecuteCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override string MainAttributeName => "schemaimport";

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			return Container.Resolve<SchemaImportCommandLineGenerator>(Container, Parameters);
		}
	}
}
