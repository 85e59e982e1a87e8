using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The "save as command line" editor of /snapshot: the connection, the schema and the file.
	/// </summary>
	public class SnapshotCmdEditorBuilder : CmdEditorBuilder
	{
		public SnapshotCmdEditorBuilder(IIocContainer container, SnapshotCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override string MainAttributeName => "snapshot";

		protected override IEnumerable<string> AttributeKeys => new[] { "connection", "database", "file" };

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			return new CompareCommandLineGenerator(Container, (SnapshotCommandLineParameters)Parameters);
		}
	}
}
