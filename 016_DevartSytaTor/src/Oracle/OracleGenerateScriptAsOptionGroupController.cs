using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The Generate Script As options' controller: the options of partitions are enabled only with
	/// the partition clause.
	/// </summary>
	internal class OracleGenerateScriptAsOptionGroupController : OptionGroupController
	{
		public override bool IsEnabled(object context, IOptionGroup group, string name)
		{
			return base.IsEnabled(context, group, name) && OraclePartitionOptions.IsEnabled(group, name);
		}
	}
}
