using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The "save as command line" editor of /execute: the connection, the script file, the database
	/// and the encoding, written by the provider's "ExecuteCommandLineGenerator".
	/// </summary>
	public class ExecuteCmdEditorBuilder : CmdEditorBuilder
	{
		public ExecuteCmdEditorBuilder(IIocContainer container, ExecuteCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public override string MainAttributeName => "execute";

		protected override IEnumerable<string> AttributeKeys => new[] { "connection", "inputfile", "database", "encoding" };

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			return Container.Resolve<BaseCommandLineGenerator>("ExecuteCommandLineGenerator", Container, Parameters);
		}
	}
}
