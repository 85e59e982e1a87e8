/*
 * Adds a schemaimport command, handled as a restore, on top of the generic execute provider.
 * DoWorkInternal puts restore texts into the progress and result fields and then runs
 * ExecuteScript. CheckForRequiredOptions checks schemaimport as if it were execute. ReadOption
 * stores schema or s as the target database and passes other schemaimport options to the base
 * under the restore argument.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.SytaTor.SchemaTools.Oracle;
using System.Collections.Generic;
using System;

namespace Devart.SytaTor.SchemaTools.Oracle
{
    [CommandLineProvider("schemaimport", Feature = "SchemaToolsCmd")]
    public class OracleSchemaImportCommandLineProvider : ExecuteCommandLineProvider
    {
        public OracleSchemaImportCommandLineProvider() : base(Constants.OracleProviderId)
        {

        }

        protected override string ExecuteToDatabaseWarning => OracleSR.WarningExecuteToSchema;

        public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
        {
            IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
            // The database entry is always removed. The extra options are added only for
            // schemaimport or restore, compared case-insensitively.
            options.Remove("database");
            if ((string.Compare(argument, "schemaimport", StringComparison.OrdinalIgnoreCase) == 0) || (string.Compare(argument, "restore", StringComparison.OrdinalIgnoreCase) == 0))
            {
                // The empty key carries the argument's own description next to the options.
                options.Add(string.Empty, OracleSR.CommandLineRestoreArgument);
                options.Add("inputfile", OracleSR.CommandLineOptionInputFileRestore);
                options.Add("schema", OracleSR.CommandLineOptionRestoreDatabase);
                options.Add("encoding", SR.CommandLineOptionEncoding);
                options.Add("zippassword", SR.ExecutingScriptPassword);
            }

            return options;
        }

        public override IDictionary<string, string> GetArgumentsDescription()
        {
            // Only schemaimport is advertised; the base's argument list is not consulted.
            var arguments = new Dictionary<string, string>();
            arguments.Add("schemaimport", OracleSR.CommandLineRestoreArgument);

            return arguments;
        }

        protected override int DoWorkInternal(ICommandLine commandLine)
        {
            // Lower-casing lets SchemaImport match, and any other argument goes through the base
            // unchanged.
            string argument = commandLine.Argument.ToLowerInvariant();
            if (argument == "schemaimport")
            {
                // These fields are set before ExecuteScript, so progress, success and failure
                // messages use the restore wording instead of the execute wording.
                executeProgressText = OracleSR.RestoreUnknownDatabaseProgressText;
                executeDatabaseProgressText = OracleSR.RestoreProgressMessage;
                executeCompletedText = SR.RestoreFinishPage_RestoreSuccessMsg;
                executeFailedText = SR.RestoreFinishPage_RestoreFailMsg;
                executeMoniker = OracleSR.CommandLineRestoreMoniker;
                return base.ExecuteScript();
            }
            else
            {
                return base.DoWorkInternal(commandLine);
            }
        }

        protected override string CheckForRequiredOptions(string argument)
        {
            // The comparison is case-sensitive here, so only the exact lower-case schemaimport is
            // checked against execute's required options.
            if (argument == "schemaimport")
            {
                argument = "execute";
            }
            return base.CheckForRequiredOptions(argument);
        }

        public override void ReadOption(string argument, ICommandLineOption option)
        {
            string optionName = option.Name.ToLowerInvariant();

            // The schema and s options are tested before the argument, so they set Database
            // whatever the command is.
            if (optionName == "schema" || optionName == "s")
            {
                Database = option.Value;
                return;
            }
            else if (argument == "schemaimport")
            {
                // Every other schemaimport option is parsed as if it belonged to restore.
                base.ReadOption("restore", option);
                return;
            }
            base.ReadOption(argument, option);
        }
    }
}
