/*
 * Declares the "GenerateScript" option page category, which OracleProfileDdlOptionsControl joins
 * through the Category constant; its label comes from a CommonServicesSR resource key and it sorts
 * at 180.
 */
using Devart.SytaTor;
using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	public class GenerateScriptOptionPageCategory : OptionPageCategoryAttribute
	{
		public const string Category = "GenerateScript";

		public GenerateScriptOptionPageCategory()
			: base(Category)
		{
			Name = "OptionsForm_GenerateDdl";
			Resource = typeof(CommonServicesSR);
			Order = 180;
		}
	}
}
