using Devart.Shell;
using Devart.SytaTor.Compare.Oracle.Data.Comparison;

namespace Devart.SytaTor.Compare.Oracle.Data
{
	/// <summary>
	/// The Oracle data comparison: its schema mapping is an OracleSchemaMapping, its options the
	/// defaults of its option group.
	/// </summary>
	public class OracleDataComparison : DataComparison
	{
		public OracleDataComparison(IIocContainer container) : base(container)
		{
			SchemaMapping = new OracleSchemaMapping<DataComparisonObject>(container) { DatabaseComparison = this };
			var options = new OracleDataComparisonOptionGroup();
			options.SetDefaults();
			Options = options;
		}
	}
}
