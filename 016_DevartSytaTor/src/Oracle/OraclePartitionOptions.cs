using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The DDL options that say how partitions are written, which mean something only when the
	/// partition clause is.
	/// </summary>
	internal static class OraclePartitionOptions
	{
		private static readonly string[] Names =
		{
			"IncludePartitionTablespace", "IncludeIndexPartitionTablespace", "ListIndividualHashPartitions", "ExcludePartitionListForLocalIndex"
		};

		/// <summary>
		/// False for an option of partitions when the group leaves the partition clause out.
		/// </summary>
		public static bool IsEnabled(IOptionGroup group, string name)
		{
			return System.Array.IndexOf(Names, name) < 0 || SytaTorUtils.GetOptionValue(group, "IncludePartitionClause", true);
		}
	}
}
