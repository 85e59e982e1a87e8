using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A materialized view: a table's settings (it is stored as one) and its refresh, rewrite and
	/// staleness settings. Its query is kept in the text cache.
	/// </summary>
	public class OracleMaterializedViewModel : OracleBaseTableModel
	{
		public OracleMaterializedViewModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.MaterializedView)
		{
		}

		public string BuildMode { get; set; }

		public int Error { get; set; }

		public string FastRefreshable { get; set; }

		public string KeyCompression { get; set; }

		public DateTime? LastRefreshDate { get; set; }

		public string LastRefreshType { get; set; }

		public string LocalRollbackSegment { get; set; }

		public string MasterRollbackSegment { get; set; }

		public string Next { get; set; }

		public bool? IsRebuilt { get; set; }

		public string RefreshMethod { get; set; }

		public string RefreshMode { get; set; }

		public string RefreshType { get; set; }

		public DateTime StartWith { get; set; }

		public string RewriteCapability { get; set; }

		public bool RewriteEnabled { get; set; }

		public bool? OnQueryComputation { get; set; }

		public DateTime? StaleSince { get; set; }

		public string Staleness { get; set; }

		public bool IsUpdatable { get; set; }

		public string UpdateLog { get; set; }

		public bool IsUseIndex { get; set; }
	}
}
