/*
 * Hides the IsEmptyStringEqualsNull, IgnoreWhiteSpace and IgnoreTemporalTableSysColumns options
 * from Oracle data comparison and leaves every other option's visibility to the base controller.
 */
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Compare.Data.Synchronization;

namespace Devart.SytaTor.Compare
{
	public sealed class OracleDataComparisonOptionGroupController : DataComparisonOptionGroupController
	{
		public override bool IsVisible(object context, IOptionGroup group, string name)
		{
			if (name == "IsEmptyStringEqualsNull" || name == "IgnoreWhiteSpace" || name == "IgnoreTemporalTableSysColumns")
				return false;
			else
				return base.IsVisible(context, group, name);
		}
	}
}
