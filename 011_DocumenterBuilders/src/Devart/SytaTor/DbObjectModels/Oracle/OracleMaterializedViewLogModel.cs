/*
 * Holds what is read about a materialized view log as settable properties. Master is stored
 * through the base class's SetReference, and Columns is derived from the base Members on each
 * read. No member checks its values or needs a call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A materialized view log on a master table: what it records, its purge settings and its
	/// storage. Its Columns follow its column members.
	/// </summary>
	public class OracleMaterializedViewLogModel : DbObjectModel
	{
		private readonly List<IColumnModel> columns = new List<IColumnModel>();
		private IDbObjectReference master;

		public OracleMaterializedViewLogModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.MaterializedViewLog)
		{
		}

		/// <summary>
		/// The table the log is on.
		/// </summary>
		public IDbObjectReference Master
		{
			get
			{
				return master;
			}
			set
			{
				SetReference(ref master, value);
			}
		}

		/// <summary>
		/// Rebuilt from Members on every read, so adding to or removing from the returned list
		/// leaves the model unchanged; with no column members it is empty, not null.
		/// </summary>
		public IList<IColumnModel> Columns => Members.OfType<IColumnModel>().ToList();

		public bool IsCache { get; set; }

		public bool IsFilterColumns { get; set; }

		public bool IsIncludeNewValues { get; set; }

		public bool IsWithObjectId { get; set; }

		public bool IsWithRowId { get; set; }

		public bool IsWithPrimaryKey { get; set; }

		public bool IsWithSequence { get; set; }

		/// <summary>
		/// Nullable, unlike the flags above, so a value never set stays distinct from false.
		/// </summary>
		public bool? IsCommitScn { get; set; }

		public bool? IsPurgeAsynchronous { get; set; }

		public DateTime? PurgeStart { get; set; }

		public string PurgeIntervalType { get; set; }

		public string PurgeInterval { get; set; }

		public string StagingLogName { get; set; }

		public string Logging { get; set; }

		public bool IsPartitioned { get; set; }

		public string TablespaceName { get; set; }

		public string Degree { get; set; }

		public string Instances { get; set; }

		public PhysicalOptions PhysicalOptions { get; set; }

		public string Status { get; set; }

		/// <summary>
		/// Not nullable: a date never set reads as DateTime.MinValue, whereas PurgeStart can be
		/// null.
		/// </summary>
		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }
	}
}
