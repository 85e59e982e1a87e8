namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// One join condition of an attribute-clustered table with a dimension table.
	/// </summary>
	public class OracleAttributeClusteredJoinOptions
	{
		public IDbObjectReference Dimension { get; set; }

		public IDbObjectReference LeftColumn { get; set; }

		public IDbObjectReference RightColumn { get; set; }
	}
}
