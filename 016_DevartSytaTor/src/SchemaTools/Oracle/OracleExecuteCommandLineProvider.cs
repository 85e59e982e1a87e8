/*
 * Adapts the generic execute command to Oracle, where a schema stands in for a database. The
 * option help drops the database entry and lists schema instead. ReadOption catches schema, or its
 * short form s, and stores the value in Database before any other option reaches the base parser.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using System.Collections.Generic;

namespace Devart.SytaTor.SchemaTools.Oracle
{
    [CommandLineProvider("execute", Feature = "ExecuteScriptCmd")]
    public class OracleExecuteCommandLineProvider : ExecuteCommandLineProvider
    {
        public OracleExecuteCommandLineProvider() : base(Constants.OracleProviderId)
        {

        }

        protected override string ExecuteToDatabaseWarning => OracleSR.WarningExecuteToSchema;

        protected override string ExecuteDatabaseProgressText => OracleSR.ExecuteDatabaseProgressText;

        public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
        {
            IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
            // Remove on an absent key just returns false. Add would throw if the base had already
            // listed a schema key.
            options.Remove("database");
            options.Add("schema", OracleSR.CommandLineOptionDatabaseKey);

            return options;
        }

        public override void ReadOption(string argument, ICommandLineOption option)
        {
            // Lower-casing lets -Schema, -SCHEMA and -s match alike.
            string optionName = option.Name.ToLowerInvariant();

            if (optionName == "schema" || optionName == "s")
            {
                Database = option.Value;
                return;
            }

            // Everything else, including a literal database option, is parsed by the base.
            base.ReadOption(argument, option);
        }
    }
}
