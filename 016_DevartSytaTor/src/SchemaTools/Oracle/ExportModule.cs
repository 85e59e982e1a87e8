/*
 * Lists the Oracle schema-tools types the host picks up: GetExports returns a fixed array of
 * fourteen types, among them the command-line providers, option groups, user-settings providers,
 * the script-execution module below and the IoC registration that maps the Oracle implementations.
 * The array is built anew on each call and no state is kept between calls.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools.Oracle;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// The Guid and Module attributes carry the same identifier; the class only passes the Oracle
	/// provider id to the base module.
	/// </summary>
	[Guid("C4DF9F91-7C62-4060-9399-9390B0A51A2C")]
	[Module("C4DF9F91-7C62-4060-9399-9390B0A51A2C", false, Feature = "ExecuteScript")]
	internal class OracleExecuteScriptModule : ExecuteScriptModule
	{
		public OracleExecuteScriptModule() : base(Constants.OracleProviderId)
		{
		}
	}

	public class ExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
		{
			// Any Oracle type meant to be picked up through this list has to appear in this array.
			return new[] {
				typeof (OracleExecuteCommandLineProvider),
				typeof (OracleSchemaImportCommandLineProvider),
				typeof (OracleSchemaExportCommandLineProvider),
				typeof (IocModuleRegistration),
				typeof (OracleExecuteScriptModule),
				typeof (OracleSchemaToolsModule),
				typeof (OracleGenerateScriptAsOptionGroup),
				typeof (OracleProjectOptionGroup),
				typeof (OracleSchemaExportOptionGroup),
				typeof (OracleProfileDdlOptionsControl),
				typeof (EventsMonitorControl),
				typeof (OracleGenerateScriptAsUserSettingsProvider),
				typeof (OracleProjectWizardUserSettingsProvider),
				typeof (OracleSchemaExportWizardUserSettingsProvider),
			};
		}
	}
}
