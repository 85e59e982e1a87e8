using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The console commands of this part, exported while the rest of the part and its
	/// ExportModule stay out of the build; drop it when ExportModule comes in.
	/// </summary>
	internal class CommandLineExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
		{
			return new[] { typeof(OracleExecuteCommandLineProvider), typeof(OracleSchemaImportCommandLineProvider) };
		}
	}
}
