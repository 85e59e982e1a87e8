/*
 * Runs the Oracle "schemaexport" command line. Its option help adds Oracle entries to the base
 * list. "schema" or "s" is captured into Database, and every other option goes to the base parser
 * under the "backup" argument name. Before work starts, a schema export template is created. The
 * work then dispatches to Export. The schema name is the captured value, or else the connection
 * string's user id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Devart.Data.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[CommandLineProviderAttribute("schemaexport", Feature = "SchemaToolsCmd")]
	class OracleSchemaExportCommandLineProvider : SchemaExportCommandLineProvider
	{
		public OracleSchemaExportCommandLineProvider()
			: base(Constants.OracleProviderId)
		{
			// Progress text reported while the export runs.
			schemaExportProgress = OracleSR.DatabaseExportWizardDdlExportingDatabase;
		}

		protected override string SchemaExportOptionGroupName
		{
			get
			{
				// Same name the Oracle wizard assigns to its optionGroupName.
				return "OracleSchemaExportWizard";
			}
		}

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType format)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, format);
			// Both "schemaexport" and "backup" receive the Oracle entries; the empty key carries
			// the description of the argument itself.
			if (string.Compare(argument, "schemaexport", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(argument, "backup", StringComparison.OrdinalIgnoreCase) == 0)
			{
				options.Add(string.Empty, OracleSR.CommandLineBackupArgument);
				options.Add("outputfile", OracleSR.CommandLineOptionOutputFile);
				options.Add("projectfile", OracleSR.CommandLineOptionProjectFile);
				options.Add("schema", OracleSR.CommandLineOptionBackupDatabase);
				// The indexer, unlike Add, replaces any description the base already returned for
				// "password".
				options["password"] = OracleSR.CommandLineOptionBackupPasswordKey;
			}
			return options;
		}

		public override IDictionary<string, string> GetArgumentsDescription()
		{
			// Only "schemaexport" is advertised as an argument.
			IDictionary<string, string> descriptions = new Dictionary<string, string>();
			descriptions.Add("schemaexport", OracleSR.CommandLineBackupArgument);
			return descriptions;
		}

		protected override string NormalizeDatabaseName(string databaseName)
		{
			ISchemaObjectNameConverter converter = Container.Resolve<ISchemaObjectNameConverter>();
			// Identifiers are accepted whether they are regular, irregular or keywords; the
			// validated text is then normalized by the same converter.
			return converter.NormalizeObjectName(converter.Validate(databaseName, ValidateOptions.IrregularIdentifiers | ValidateOptions.RegularIdentifiers | ValidateOptions.KeywordIdentifiers, null));
		}

		protected override void BeforeDoWork(ICommandLine cmd)
		{
			// The template must exist before the base preparation runs, so this call comes first.
			if (string.Compare(cmd.Argument, "schemaexport", StringComparison.OrdinalIgnoreCase) == 0)
				CreateSchemaExportTemplate();
			base.BeforeDoWork(cmd);
		}

		protected override int DoWorkInternal(ICommandLine cmd)
		{
			// Matching is case-insensitive; any other argument falls through to DoWork.
			switch (cmd.Argument.ToLowerInvariant())
			{
				case "schemaexport":
					return Export();
			}
			return DoWork(cmd);
		}

		public override void ReadOption(string argument, ICommandLineOption opt)
		{
			switch (opt.Name.ToLowerInvariant())
			{
				// Schema options are consumed here and never reach the base parser.
				case "schema":
				case "s":
					Database = opt.Value;
					return;
			}
			// The base receives "backup" in place of "schemaexport".
			if (argument == "schemaexport")
				base.ReadOption("backup", opt);
			else
				base.ReadOption(argument, opt);
		}

		protected override string GetDatabaseName(string connectionString)
		{
			// An explicitly given schema wins over the connection string.
			if (!string.IsNullOrEmpty(Database))
				return Database;
	  
			OracleConnectionStringBuilder csb;
			try
			{
				csb = new OracleConnectionStringBuilder(connectionString);
			}
			catch (ArgumentException e)
			{
				// A malformed connection string is reported as a MessageException carrying both
				// the string and the parser's message.
				throw new MessageException(string.Format(CultureInfo.InvariantCulture, SytaTor.DbErrorsRes.InvalidConnectionString, connectionString, e.Message), e);
			}

			// The schema defaults to the login user, e.g. "User Id=HR;..." yields HR.
			return csb.UserId;
		}
	}
}
