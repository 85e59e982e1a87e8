/*
 * Declares, through attributes alone, an export/import options category keyed
 * "OracleSchemaExportWizard", the same name the Oracle wizard and command-line provider use as
 * their option group.
 */
using Devart.Shell.Common;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[OptionsUserSettingsCategory]
	[Devart.Shell.UserSettingsProviderAttribute(Feature = "SchemaExportImport")]
	[UserSettingsOption("OracleSchemaExportWizard", Name = "UserSettings_OracleSchemaExportWizardCaption", Description = "UserSettings_OracleSchemaExportWizardDescription", Category = "Options", Resource = typeof(OracleSR))]
	class OracleSchemaExportWizardUserSettingsProvider : UserSettingsProvider
	{
	}
}
