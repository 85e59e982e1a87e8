using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A table's attribute clustering (CLUSTERING BY LINEAR or INTERLEAVED ORDER ...): its kind,
	/// when it applies, its column groups and its joins with dimension tables.
	/// </summary>
	public class OracleAttributeClusteredClause
	{
		public string AttributeClusteredType { get; set; }

		public bool IsLoad { get; set; }

		public bool IsDatamovement { get; set; }

		public bool IsWithZonemap { get; set; }

		public Dictionary<int, List<OracleAttributeClusteredOrderOptions>> AttributeClusteredOrders { get; set; }

		public Dictionary<int, List<OracleAttributeClusteredJoinOptions>> AttributeClusteredJoins { get; set; }
	}
}
