/*
 * Reads Oracle indexes of tables or clusters, then the columns of those indexes. IndexReader turns
 * each index row into an OracleIndexModel, deriving its type and its reverse, bitmap, compression,
 * domain and physical options from the row, and attaches it to the owning table or cluster.
 * IndexColumnReader runs once per column row. It finds the index that was already added, by index
 * and table name, and adds a column reference with its descending flag, so index rows must be read
 * first. Both readers choose their query from the owner type given to the constructor.
 */
using System;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.Shell;

namespace DocumenterBuilders
{
  internal class IndexColumnReader : RepositoryObjectBase
	{
		private readonly DbObjectType ownerObjectType;

    /// <summary>
    /// The base object type combines the owner type with Index; any owner other than Table gets the
    /// cluster label.
    /// </summary>
    public IndexColumnReader(DbObjectType objectType)
			: base(objectType | DbObjectType.Index,
						 objectType == DbObjectType.Table ? "Index Columns of Table" : "Index Columns of Cluster")
		{
			this.ownerObjectType = objectType;
		}

		public override string GetQuery(string commandText)
		{
			// Only an exact Cluster owner gets the cluster query; every other owner type uses the
			// table query.
			if (this.ownerObjectType == DbObjectType.Cluster)
			{
				return BuildQuery("Index Columns of Cluster", commandText);
			}
			
			return BuildQuery("Index Columns of Table", commandText);
		}

		public override void Read(IDataReader reader)
		{
      // The name converter is resolved from the Oracle provider's container on every row and
      // validates the column name before it is stored.
      var schemaObjectNameConverter = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>();

      string tableName = reader.GetString(reader.GetOrdinal("table_name"));
      string indexName = reader.GetString(reader.GetOrdinal("index_name"));
      string columnName = schemaObjectNameConverter.Validate(reader.GetString(reader.GetOrdinal("column_name")), null);
      // The lookup relies on IndexReader having added this index earlier; the result is cast
      // directly to OracleIndexModel.
      OracleIndexModel indexModel = (OracleIndexModel)FindObjectModel(indexName, tableName);

      string descend = reader.GetString(reader.GetOrdinal("descend"));

      IDbObjectReference indexColumn = AddObjectReference(indexModel, columnName, DbObjectType.Column,
                                            DbObjectReferenceType.IndexColumn);
      // The raw descend text is stored in the item info for the column reference just added.
      indexModel.SetIndexItemInfo(indexColumn, new IndexItemInfo(null, descend, false));
    }
	}

	internal class IndexReader : RepositoryObjectBase
	{
		private readonly DbObjectType ownerObjectType;

    public IndexReader(DbObjectType objectType) : base(objectType, objectType == DbObjectType.Table ? "Table Indexes" : "Cluster Indexes")
    {
      ownerObjectType = objectType;
    }

    public override string GetQuery(string commandText)
		{
			if (DbObjectType.Cluster == this.ownerObjectType)
				return BuildQuery("Cluster Indexes", commandText);
			else
				return BuildQuery("Table Indexes", commandText);
		}

		public override void Read(IDataReader reader)
		{
			var model = new OracleIndexModel(new ObjectModelName(Context.NameConverter, null), GetModelContext());

			string table = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
			model.Name = reader.GetString(reader.GetOrdinal("INDEX_NAME"));

			var pType = reader.GetString(reader.GetOrdinal("INDEX_TYPE"));
			// ParseIndexType strips any /REV suffix itself. The local copy is stripped again below
			// only to set IsReverse and to test for BITMAP; for example, NORMAL/REV gives Normal
			// with IsReverse true.
			model.IndexType = ParseIndexType(pType);
			if (pType.EndsWith("/REV"))
			{
				pType = pType.Substring(0, pType.IndexOf("/REV"));
				model.IsReverse = true;
			}

			if (pType.ToUpperInvariant() == "BITMAP") // if INDEX_TYPE == 'BITMAP/REV', IsRevers and IsBitmap = true;
			{
				model.IsBitmap = true;
			}

			model.IsUnique = reader.GetString(reader.GetOrdinal("UNIQUENESS")) == "UNIQUE";
			model.IsGenerated = reader.GetString(reader.GetOrdinal("GENERATED")) == "Y";

      // VISIBILITY is read only on servers that report index visibility support, and VISIBLE
      // counts in any letter case.
      if (base.Context.ServerInfo.IsPropertySupported("SupportsIndexVisibility"))
			  model.IsVisible = String.Equals(reader.GetString(reader.GetOrdinal("VISIBILITY")), "VISIBLE", StringComparison.InvariantCultureIgnoreCase);

			model.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));

			// LOGGING is optional; a missing column and a database null both give an empty string.
			int logging = this.FindFieldIndex(reader, "LOGGING");
			if (logging >= 0)
			{
				object value = reader.GetValue(logging);
				if (value == System.DBNull.Value)
					model.Logging = string.Empty;
				else
					model.Logging = value.ToString();
			}
			else
			{
				model.Logging = string.Empty;
			}

			// DEGREE and INSTANCES are trimmed when they have text; empty text leaves the model
			// values as they were.
			string str = reader.GetString(reader.GetOrdinal("DEGREE"));
			if (!string.IsNullOrEmpty(str))
				model.Degree = str.Trim();

			str = reader.GetString(reader.GetOrdinal("INSTANCES"));
			if (!string.IsNullOrEmpty(str))
				model.Instances = str.Trim();

			// PARTITIONED is optional; when the column is absent, IsPartitioned keeps its default.
			var i = this.FindFieldIndex(reader, "PARTITIONED");
			if (i > -1)
			{
				model.IsPartitioned = String.Equals(reader.GetString(i), "YES", StringComparison.OrdinalIgnoreCase);
			}

			model.Status = reader.GetString(reader.GetOrdinal("STATUS"));

			// Compression columns are skipped for both bitmap types, and PREFIX_LENGTH is read
			// only when COMPRESSION is exactly ENABLED.
			if (model.IndexType != IndexTypes.FunctionBasedBitmap &&
				model.IndexType != IndexTypes.Bitmap)
			{
				model.CompressionState = reader.GetString(reader.GetOrdinal("COMPRESSION"));
				if (model.CompressionState == "ENABLED")
				{
					model.Compress = reader.GetInt32(reader.GetOrdinal("PREFIX_LENGTH"));
				}
			}

			// Domain indexes also record their index type owner and name. PARAMETERS is trimmed
			// and upper-cased before the JSON search test, so that match ignores the original
			// letter case.
			if (model.IndexType == IndexTypes.Domain)
			{
				model.IndexTypeOwner = reader.GetString(reader.GetOrdinal("ITYP_OWNER"));
				model.IndexTypeName = reader.GetString(reader.GetOrdinal("ITYP_NAME"));
				string parameters = reader.GetString(reader.GetOrdinal("PARAMETERS")).Trim().ToUpper();
				model.IsJsonSearch = parameters.Contains("SECTION GROUP CTXSYS.JSON_SECTION_GROUP SYNC (ON COMMIT)") ||
				                     parameters.Contains("SIMPLIFIED_JSON");
				model.Parameters = parameters;
			}

			// Physical options are read from the same row, using the server version number.
			var options = new PhysicalOptions(true);
			options.Initialize(reader, model, (long) GetServerInfo().ServerVersionNumber);
			model.PhysicalOptions = options;

			// A non-null CONSTRAINT_TYPE means a constraint uses this index; this is recorded as a
			// unique key reference that carries the index's own name.
			if (reader.GetValue(reader.GetOrdinal("CONSTRAINT_TYPE")) != System.DBNull.Value)
			{
				this.AddObjectReference(model, model.Name, DbObjectType.UniqueKey, DbObjectReferenceType.ConstraintUsingIndex);
			}

			this.AttachToOwner(model, table);
		}

		/// <summary>
		/// Maps INDEX_TYPE text to IndexTypes, ignoring a /REV suffix; empty or unrecognised text
		/// gives Normal.
		/// </summary>
		private static IndexTypes ParseIndexType(string p)
		{
			if (p.EndsWith("/REV"))
				p = p.Substring(0, p.IndexOf("/REV"));

			if (String.IsNullOrEmpty(p))
				return IndexTypes.Normal;

			// This test must come before the NORMAL test, because FUNCTION-BASED NORMAL also
			// contains NORMAL and would otherwise map to Normal.
			if (p.IndexOf("FUNCTION-BASED NORMAL", StringComparison.InvariantCultureIgnoreCase) > -1)
				return IndexTypes.FunctionBasedNormal;

			if (p.IndexOf("NORMAL", StringComparison.InvariantCultureIgnoreCase) > -1)
				return IndexTypes.Normal;

			// The remaining names must match exactly after upper-casing; for example,
			// function-based bitmap gives FunctionBasedBitmap.
			switch (p.ToUpperInvariant())
			{
				case "BITMAP":
					return IndexTypes.Bitmap;
				case "FUNCTION-BASED BITMAP":
					return IndexTypes.FunctionBasedBitmap;
				case "DOMAIN":
					return IndexTypes.Domain;
				case "IOT - TOP":
					return IndexTypes.IotTop;
				case "LOB":
					return IndexTypes.Lob;
				default:
					return IndexTypes.Normal;
			}
		}
	}
}
