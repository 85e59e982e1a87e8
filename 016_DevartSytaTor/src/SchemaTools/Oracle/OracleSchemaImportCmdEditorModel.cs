using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The command line editor's model of Oracle's /schemaimport.
	/// </summary>
	internal class OracleSchemaImportCmdEditorModel : SchemaImportCmdEditorModel
	{
		public OracleSchemaImportCmdEditorModel(IIocContainer container, ExecuteCommandLineParameters parameters)
			: base(container, parameters)
		{
		}
	}
}
