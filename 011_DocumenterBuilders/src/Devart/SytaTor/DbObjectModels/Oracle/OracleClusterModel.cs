using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// An index or hash cluster: its key, hashing and storage, and the settings of the tables
	/// stored in it. Its Columns (the key columns) follow its column members.
	/// </summary>
	public class OracleClusterModel : DbObjectModel
	{
		public OracleClusterModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Cluster)
		{
		}

		public IList<IColumnModel> Columns => Members.OfType<IColumnModel>().ToList();

		public string ClusterType { get; set; }

		public long HashKey { get; set; }

		public string HashFunction { get; set; }

		public bool IsSingleTable { get; set; }

		public long Size { get; set; }

		public string IndexName { get; set; }

		public string TablespaceName { get; set; }

		public PhysicalOptions PhysicalOptions { get; set; }

		public string Degree { get; set; }

		public string Instances { get; set; }

		public string Caching { get; set; }

		public string RowDependencies { get; set; }

		public bool IsTemporary { get; set; }

		public bool IsTemporarySession { get; set; }

		public string RowMovement { get; set; }

		public bool? ReadOnly { get; set; }

		public string Compression { get; set; }

		public bool IsObjectBased { get; set; }

		public string ObjectName { get; set; }

		public string ObjectOwner { get; set; }

		public bool ObjectIdentifierIsPrimaryKey { get; set; }

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }
	}
}
