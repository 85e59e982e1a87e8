/*
 * Replaces the label of the "database" attribute with an Oracle-specific string in the
 * command-line settings editor. Every other attribute key takes its label from the base builder.
 */
namespace Devart.SytaTor.SchemaTools
{
class OracleExecuteCmdEditorBuilder : Devart.SytaTor.SchemaTools.ExecuteCmdEditorBuilder
{
public OracleExecuteCmdEditorBuilder(Devart.Shell.IIocContainer container, Devart.SytaTor.SchemaTools.ExecuteCommandLineParameters parameters):base(container, parameters){}
protected override string GetAttributeName(string attributeKey)
{
string name;
if (attributeKey == "database")
{
name = Devart.SytaTor.SchemaToolsSR.OracleSchemaImportCommandLineSettingsEditor_Database;
}
else
{
name = base.GetAttributeName(attributeKey);
}
return name;
}
}
}
