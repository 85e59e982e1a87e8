/*
 * Builds the Oracle schema export command line, with "schemaexport" as the main argument. The
 * "database" attribute is written under the option name "schema" and takes its value from
 * DatabaseName. "projectfile" is written as a file attribute whose value comes from the export
 * parameters' ProjectFile. Any other attribute falls through to the base generator.
 */
using System.Text;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.SchemaTools
{
    public class OracleSchemaExportCommandLineGenerator : SchemaExportCommandLineGenerator
    {
        public OracleSchemaExportCommandLineGenerator(Devart.Shell.IIocContainer container, ConnectableCommandLineParameters parameters) : 
                base(container, parameters)
        {
        }

        public override string MainArgument
        {
            get { return "schemaexport"; }
        }

        protected override void AppendAttributeText(StringBuilder sb, string attributeName)
{
switch(attributeName)
{
case "projectfile":
AppendFileAttributeText(sb, attributeName);
return;
case "database":
// The option name becomes "schema" rather than "database". The three false flags are passed
// unchanged to the base formatter.
AppendFormatedAttributeText(sb, "schema", this.Parameters.DatabaseName, false, false, false);
return;
default:
base.AppendAttributeText(sb, attributeName);
return;
}
}

protected override string GetFileAttributeValue(string optionName)
{
// The cast throws InvalidCastException unless Parameters is a SchemaExportCommandLineParameters.
SchemaExportCommandLineParameters p = (SchemaExportCommandLineParameters)this.Parameters;
if (optionName == "projectfile")
return p.ProjectFile;

return base.GetFileAttributeValue(optionName);
}
}
}
