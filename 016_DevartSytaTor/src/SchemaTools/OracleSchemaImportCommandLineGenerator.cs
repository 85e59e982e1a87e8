/*
 * Writes the Oracle schema import command line. The "schemaimport" attribute is emitted with a
 * null value. The "database" attribute is emitted under the name "schema" with DatabaseName as its
 * value. All other attributes go to the base generator.
 */
using System.Text;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.SchemaTools
{
    public class OracleSchemaImportCommandLineGenerator : SchemaImportCommandLineGenerator
    {
        public OracleSchemaImportCommandLineGenerator(Devart.Shell.IIocContainer container, 
                ExecuteCommandLineParameters parameters) : base(container, parameters)
        {
        }
        protected override void AppendAttributeText(StringBuilder sb, string attributeName)
{
ExecuteCommandLineParameters p = (ExecuteCommandLineParameters)this.Parameters;
switch(attributeName)
{
case "schemaimport":
AppendFormatedAttributeText(sb, attributeName, null, false, false, false);
return;
case "database":
 AppendFormatedAttributeText(sb, "schema", this.Parameters.DatabaseName, false, false, false);
return;
default:
base.AppendAttributeText(sb, attributeName);
return;
}
}
    }
}
