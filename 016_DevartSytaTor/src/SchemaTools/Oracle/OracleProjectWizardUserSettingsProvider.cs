/*
 * Declares, through attributes alone, a Projects options category keyed "OracleProjectWizard",
 * whose caption and description both use one OracleSR resource; the empty class adds no behavior.
 */
using Devart.Shell.Common;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[OptionsUserSettingsCategory]
	[Devart.Shell.UserSettingsProviderAttribute(Feature = "Projects")]
	[UserSettingsOption("OracleProjectWizard", Name = "UserSettings_OracleProjectWizardCaption", Description = "UserSettings_OracleProjectWizardCaption", Category = "Options", Resource = typeof(OracleSR))]
	class OracleProjectWizardUserSettingsProvider : UserSettingsProvider
	{
	}
}
