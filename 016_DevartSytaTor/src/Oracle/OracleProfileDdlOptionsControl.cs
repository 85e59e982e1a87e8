/*
 * Decides which option groups the General page of the GenerateScript category shows, based on
 * which features are available.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.SytaTor.SchemaTools;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor;

namespace Devart.SytaTor.Oracle
{
	[GenerateScriptOptionPageCategory]
	[OptionPage(Id = "PageDdlOptions", 
		Name = "General",  
		Resource = typeof(GlossaryRes),
		Category = GenerateScriptOptionPageCategory.Category,
		Feature = "SchemaTools")]
	public class OracleProfileDdlOptionsControl : ProfileDdlOptionsControl
	{
		public OracleProfileDdlOptionsControl()
			: base((string[])null)
		{
			List<string> groups = new List<string>(3);

			// Names are added in this fixed order, and when no feature is available the array is
			// empty.
			if (ServiceManager.Features.IsAvailable("ScriptGeneratorDdlCommands"))
				groups.Add("OracleGenerateScriptAs"); 
			if (ServiceManager.Features.IsAvailable("SchemaExportImport"))
				groups.Add("OracleSchemaExportWizard");
			if (ServiceManager.Features.IsAvailable("Projects"))
				groups.Add("OracleProjectWizard");

			this.optionGroupNames = groups.ToArray();
		}
	}
}
