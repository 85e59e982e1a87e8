/*
 * Configures the Oracle schema import command-line editor, whose main attribute is "schemaimport".
 * The "database" attribute gets an Oracle-specific label and tooltip. Other keys keep the base
 * builder's names and model.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.UI;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.SchemaTools
{
    public class OracleSchemaImportCmdEditorBuilder : SchemaImportCmdEditorBuilder
    {
        public OracleSchemaImportCmdEditorBuilder(Devart.Shell.IIocContainer container, ExecuteCommandLineParameters parameters) : 
                base(container, parameters)
        {
        }

        public override string MainAttributeName
        {
            get { return "schemaimport"; }
        }

        protected override IList<CmdAttributeModel> BuildAttributesModel()
        {
IList<CmdAttributeModel> attributes = base.BuildAttributesModel();
// Precondition: the base model must contain an entry with the key "database". Otherwise
// FirstOrDefault returns null, and setting the tooltip on the next line throws
// NullReferenceException.
CmdAttributeModel dbAttribute = attributes.FirstOrDefault(el => el.AttributeKey == "database");
dbAttribute.CustomAttributeToolTip = OracleSR.CommandLineOptionRestoreDatabase;
return attributes;
}

protected override string GetAttributeName(string attributeKey)
{
if (attributeKey == "database")
return SchemaToolsSR.OracleSchemaImportCommandLineSettingsEditor_Database;

return base.GetAttributeName(attributeKey);
}
}
}
