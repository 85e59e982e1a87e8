using System;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;

namespace DocumenterBuilders
{
	/// <summary>
	/// The console's /document on Oracle: the databases it documents are schemas.
	/// </summary>
	[CommandLineProvider("document", Feature = "Documenter")]
	public class OracleCommandLineProvider : Devart.SytaTor.Documenter.ConsoleMode.CommandLineProvider
	{
		public OracleCommandLineProvider()
			: base(Constants.OracleProviderId)
		{
		}

		public override string DatabaseDescription => OracleDocumenterSR.SchemaCommandLineParameterDescription;
	}
}
