using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The "save as command line" editor of the schema export: the connection, the database, the
	/// script file and the project file, written by the provider's SchemaExportCommandLineGenerator.
	/// </summary>
	public abstract class SchemaExportCmdEditorBuilder : CmdEditorBuilder
	{
		protected SchemaExportCmdEditorBuilder(IIocContainer container, SchemaExportCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		protected override IEnumerable<string> AttributeKeys => new[] { "connection", "database", "outputfile", "projectfile" };

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			return Container.Resolve<SchemaExportCommandLineGenerator>(Container, Parameters);
		}
	}
}
