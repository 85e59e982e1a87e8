/*
 * Customizes the command-line settings editor for Oracle schema export. It sets the main attribute
 * to "schemaexport" and, for the "database" key, supplies an Oracle tooltip and a schema-export
 * display name. All other keys go to the base builder.
 */
using System.Collections.Generic;
using System.Linq;

using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle {
	public class OracleSchemaExportCmdEditorBuilder : SchemaExportCmdEditorBuilder {
		public OracleSchemaExportCmdEditorBuilder(IIocContainer container, SchemaExportCommandLineParameters parameters) : base(container, parameters) {
		}
		public override string MainAttributeName {
			get { return "schemaexport"; }
		}
		protected override IList<CmdAttributeModel> BuildAttributesModel() {
			IList<CmdAttributeModel> attributesModel = base.BuildAttributesModel();

			// The next line requires the base model to contain a "database" entry, because
			// FirstOrDefault yields null when none matches.
			CmdAttributeModel cmdAttributeDatabaseModel = attributesModel.FirstOrDefault(el => el.AttributeKey == "database");
			cmdAttributeDatabaseModel.CustomAttributeToolTip = OracleSR.CommandLineOptionBackupDatabase;

			return attributesModel;
		}
		protected override string GetAttributeName(string attributeKey) {
			switch (attributeKey) {
				case "database": { return Devart.SytaTor.SchemaToolsSR.OracleSchemaExportCommandLineSettingsEditor_Database; }
				default: return base.GetAttributeName(attributeKey);
			}
		}
	}
}
