/*
 * Declares, through attributes alone, a SchemaTools options category keyed
 * "OracleGenerateScriptAs", with caption and description text from the SytaTor resources.
 */
using Devart.Shell.Common;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[OptionsUserSettingsCategory]
	[Devart.Shell.UserSettingsProviderAttribute(Feature = "SchemaTools")]
	[UserSettingsOption("OracleGenerateScriptAs", Name = "ShemaExportGenerateScriptAs", Description = "ShemaExportGenerateScriptAs", Category = "Options", Resource = typeof(SytaTor.SR))]
	class OracleGenerateScriptAsUserSettingsProvider : UserSettingsProvider
	{
	}
}
