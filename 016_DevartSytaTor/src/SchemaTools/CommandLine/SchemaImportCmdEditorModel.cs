using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The command line editor's model of /schemaimport: the provider's SchemaImportCmdEditorBuilder
	/// over the import's parameters.
	/// </summary>
	public class SchemaImportCmdEditorModel : CmdEditorModel
	{
		public SchemaImportCmdEditorModel(IIocContainer container, ExecuteCommandLineParameters parameters)
			: this(container.Resolve<SchemaImportCmdEditorBuilder>(container, parameters).EditorModel)
		{
		}

		private SchemaImportCmdEditorModel(CmdEditorModel model)
			: base(model.Builder, model.Attributes)
		{
		}
	}
}
