using Devart.Shell;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The schema import: a schema's export script run into a schema, under the import's texts and
	/// command line (/schemaimport).
	/// </summary>
	internal class OracleSchemaImportWizard : OracleExecuteScriptWizard
	{
		public OracleSchemaImportWizard(IIocContainer container)
			: base(container)
		{
			Name = "SchemaImportWizard";
			Caption = OracleSR.CommandLineRestoreMoniker;
			actionText = SchemaToolsSR.ImportButton;
			successText = SR.RestoreFinishPage_RestoreSuccessMsg;
			failureText = SR.RestoreFinishPage_RestoreFailMsg;
		}

		protected override CmdEditorModel CreateCmdEditorModel(ExecuteCommandLineParameters parameters)
		{
			return Container.Resolve<SchemaImportCmdEditorModel>(Container, parameters);
		}
	}
}
