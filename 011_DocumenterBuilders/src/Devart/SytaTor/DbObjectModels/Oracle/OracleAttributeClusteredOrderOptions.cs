namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// One column of a group of an attribute-clustered table's ordering (CLUSTERING BY ... ORDER).
	/// </summary>
	public class OracleAttributeClusteredOrderOptions
	{
		public int Position { get; set; }

		public IDbObjectReference DetailColumn { get; set; }
	}
}
