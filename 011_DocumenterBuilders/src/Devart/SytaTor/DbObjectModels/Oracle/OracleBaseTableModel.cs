using System;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// What Oracle's tables and materialized views share: their storage, the cluster they are
	/// stored in, their temporary, parallel, logging, partitioning, compression, read-only, row
	/// movement and in-memory settings, and an index-organized table's settings (its threshold,
	/// the index from 0 of its last column kept in the index, -1 for none, and whether it has an
	/// overflow segment or a mapping table). A setting the server does not have is null.
	/// </summary>
	public class OracleBaseTableModel : TableModel
	{
		private IDbObjectReference cluster;

		public OracleBaseTableModel(ObjectModelName name, ILocation location)
			: this(name, location, DbObjectType.Table)
		{
		}

		protected OracleBaseTableModel(ObjectModelName name, ILocation location, DbObjectType type)
			: base(name, location, type)
		{
		}

		public string TablespaceName { get; set; }

		public bool? IsIndexOrganized { get; set; }

		public PhysicalOptions PhysicalOptions { get; set; }

		/// <summary>
		/// The cluster the table is stored in, or null.
		/// </summary>
		public IDbObjectReference Cluster
		{
			get
			{
				return cluster;
			}
			set
			{
				SetReference(ref cluster, value);
			}
		}

		public IList<string> ClusteredColumnsOfTable { get; } = new List<string>();

		public bool IsTemporary { get; set; }

		public bool IsTemporarySession { get; set; }

		public string Degree { get; set; }

		public string Instances { get; set; }

		public string Caching { get; set; }

		public string Logging { get; set; }

		public bool IsPartitioned { get; set; }

		public bool? IsCompression { get; set; }

		public bool? IsReadOnly { get; set; }

		public string Status { get; set; }

		public bool IsRowMovement { get; set; }

		public InMemoryObjectOptions InMemoryObjectOptions { get; } = new InMemoryObjectOptions();

		public bool IsObjectBased { get; set; }

		public string ObjectName { get; set; }

		public string ObjectOwnerName { get; set; }

		public bool ObjectIdentifierIsPrimaryKey { get; set; }

		public int Threshold { get; set; }

		public int IncludeColumnIndex { get; set; } = -1;

		public bool UseOverflow { get; set; }

		public bool Mapping { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }

		public string Description { get; set; }
	}
}
