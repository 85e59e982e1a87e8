using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The project options' controller: the options of partitions are enabled only with the
	/// partition clause.
	/// </summary>
	internal class OracleProjectOptionGroupController : OptionGroupController
	{
		public override bool IsEnabled(object context, IOptionGroup group, string name)
		{
			return base.IsEnabled(context, group, name) && OraclePartitionOptions.IsEnabled(group, name);
		}
	}
}
