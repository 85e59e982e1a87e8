namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// The texts of the execution warnings. The warnings are formatted with the table name ({0})
	/// and the one-based line ({1}).
	/// </summary>
	public static class ExecutionWarningsSR
	{
		public static string DeleteWithoutWhere => "DELETE without WHERE: table {0}, line {1}.";

		public static string Truncate => "TRUNCATE: table {0}, line {1}.";

		public static string DeleteRuleDisplayName => "DELETE without WHERE";

		public static string DeleteWithoutWhereRuleDescription => "Warns before a DELETE statement without a WHERE clause runs.";

		public static string TruncateRuleDisplayName => "TRUNCATE";

		public static string ExecutionWarningsOptionsBranch => "Execution Warnings";

		public static string TruncateRuleDescription => "Warns before a TRUNCATE statement runs.";
	}
}
