/*
 * Reads Oracle catalog rows into object models for table constraints, clusters and their columns,
 * database links, functions, and materialized views with their columns, indexes, index columns and
 * log columns. Each reader gets its query text from BuildQuery under a label, then turns one row
 * per Read call into a model. Clusters, links and functions are top-level: BeforeFetch caches the
 * database root model, and Read points each new model at it and calls Register. Other readers
 * attach a new model to an owner found by name. Column readers look up a model that an earlier
 * reader registered and add references to it, so those earlier readers must have run first.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PhysicalOptions = Devart.SytaTor.DbObjectModels.Oracle.PhysicalOptions;

using IDataReader = System.Data.IDataReader;

#region DbObjectReader classes
namespace DocumenterBuilders
{
	#region UK and PK
	/// <summary>
	/// Unique constraint and check constraint columns
	/// </summary>
	internal class TableConstraintColumnsReader : RepositoryObjectBase
	{
		/// <summary>
		/// The type flag always combines Table with the owner kind. A UniqueKey owner selects the
		/// unique-constraint label, and any other owner selects the check-constraint label.
		/// </summary>
		public TableConstraintColumnsReader(
			DbObjectType owner
		)
			: base(
			  DbObjectType.Table | owner,
			  owner == DbObjectType.UniqueKey ? "Table Unique Contstraint Columns" : "Table Check Contstraint Columns")
		{ }

		public override string GetQuery(string filter)
		{
			// Name holds the label chosen in the constructor, so unique and check owners request
			// different queries.
			return BuildQuery(Name, filter);
		}

		public override void Read(IDataReader reader)
		{
			// The converter is resolved from the service container on every row. Validate is
			// applied to the column name, with null as its second argument, before that name
			// becomes a reference.
			var sr = ServiceManager.GetContainer (Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>();

			var table1Name = reader.GetString(reader.GetOrdinal("table_name"));
			var constraintName = reader.GetString(reader.GetOrdinal("constraint_name"));
			var columnName = sr.Validate(reader.GetString(reader.GetOrdinal("column_name")), null);

			// Finds the constraint by name under its table. It must already have been registered
			// by the constraints reader.
			IDbObjectModel constraint = FindObjectModel(constraintName, table1Name);
			// The query returns one row per constraint column, so a two-column key takes two Read
			// calls and gets two column references.
			AddReferenceDependency(constraint, columnName, DbObjectType.Column, DbObjectReferenceType.Column);
		}
	}
	#endregion

	#region Table Constraints
	/// <summary>
	/// Unique keys, primary keys and check constraints
	/// </summary>
	internal class TableConstraintsReader : RepositoryObjectBase
	{
		public TableConstraintsReader()
			: base(DbObjectType.Table, "Table Contstraints")
		{ }

		public override string GetQuery(string filter)
		{
			return BuildQuery("Table Contstraints", filter);
		}

		public override void Read(IDataReader reader)
		{
			var ownerName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
			// Only 'C' produces a check constraint. Every other type code, including 'P', is read
			// as a unique key.
			var constraintType = reader.GetChar(reader.GetOrdinal("CONSTRAINT_TYPE"));

			if (constraintType.Equals('C'))
			{
				//check constraint
				var m = new OracleCheckConstraintModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());
				m.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
				m.LogicalExpression = reader.GetString(reader.GetOrdinal("SEARCH_CONDITION"));
				// STATUS and VALIDATED are compared case-sensitively, as is RELY. BAD is matched
				// against "YES" ignoring case.
				m.IsEnabled = (reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED");
				m.IsValidate = (reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED");
				m.IsRely = (string.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", StringComparison.Ordinal));
				m.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
				m.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
				m.IsBad = (string.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", StringComparison.OrdinalIgnoreCase));
				m.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
				// The cast needs a non-null value, because casting DBNull to DateTime throws.
				m.Modified = (DateTime)reader.GetValue(reader.GetOrdinal("last_change"));

				// Attaches the check constraint to the table whose name came from TABLE_NAME.
				AttachToOwner(m, ownerName);
			}
			else
			{
				OracleUniqueKeyModel m = new OracleUniqueKeyModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());
				m.Name = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
				m.IsEnabled = (reader.GetString(reader.GetOrdinal("STATUS")) == "ENABLED");
				m.IsValidate = (reader.GetString(reader.GetOrdinal("VALIDATED")) == "VALIDATED");
				m.IsRely = (string.Equals(reader.GetString(reader.GetOrdinal("RELY")), "RELY", StringComparison.Ordinal));
				m.Deferrable = reader.GetString(reader.GetOrdinal("DEFERRABLE"));
				m.Deferred = reader.GetString(reader.GetOrdinal("DEFERRED"));
				m.IsBad = (string.Equals(reader.GetString(reader.GetOrdinal("BAD")), "YES", StringComparison.OrdinalIgnoreCase));
				m.Generated = reader.GetString(reader.GetOrdinal("GENERATED"));
				m.Modified = (DateTime)reader.GetValue(reader.GetOrdinal("last_change"));

				// A 'P' row becomes a unique key model with IsPrimary set. A 'U' row leaves
				// IsPrimary at its default.
				if (Convert.ToChar(constraintType) == 'P')
					m.IsPrimary = true;

				string indexName = reader.GetString(reader.GetOrdinal("INDEX_NAME"));
				// Each unique or primary key gets a reference to its backing index, named by
				// INDEX_NAME.
				AddReferenceDependency(m, indexName, DbObjectType.Index, DbObjectReferenceType.Index);

				AttachToOwner(m, ownerName);
			}
		}
	}
	#endregion

	#region Cluster Columns
	internal class ClusterColumnsReader : RepositoryObjectBase
	{
		public ClusterColumnsReader()
			: base(DbObjectType.Cluster, "Columns of Cluster")
		{ }

		public override string GetQuery(string filter)
		{
			return BuildQuery("Columns of Cluster", filter);
		}

		public override void Read(IDataReader reader)
		{
			string dataType = null;
			var model = new OracleColumnModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());
			var tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
			model.Name = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
			// The DATA_TYPE text goes through RemoveParenthesizedText before it is used as the
			// type name. Scale, precision and length are read from their own columns below.
			dataType = RemoveParenthesizedText(reader.GetString(reader.GetOrdinal("DATA_TYPE")));
			// The reference is built from the type name alone. The resolver delegate ignores the
			// names it is given and returns a DataType reference carrying this row's captured
			// dataType.
			var dtoDataType = Context.TypeHelper.CreateTypeReference(new List<Tuple<DataTypeModelProperty, string>>{Tuple.Create(DataTypeModelProperty.Name, dataType)},
				Context.ServerInfo,
				delegate(IList<string> names, TextSpan span, DbObjectType type, DbObjectReferenceType description)
					{
						return new DbObjectReference
						{
							Name = dataType,
							ReferenceType = DbObjectReferenceType.DataType,
							ObjectType = type
						};
					});
			// When no type model was resolved, the size columns are skipped. The reference is
			// still assigned to the column.
			OracleDataTypeModel typeModel = (OracleDataTypeModel)dtoDataType.Object;
			if (typeModel != null)
			{
				// scale
				object value = reader.GetValue(reader.GetOrdinal("DATA_SCALE"));
				// Scale and precision are set only when their columns are non-null, so a NULL
				// keeps the model's default.
				if (value != DBNull.Value)
					typeModel.Scale = Convert.ToInt32(value);

				// precision
				value = reader.GetValue(reader.GetOrdinal("DATA_PRECISION"));
				if (value != DBNull.Value)
					typeModel.Precision = Convert.ToInt32(value);
				
				// String types on servers reporting 90000 or higher take CHAR_LENGTH. Lower
				// versions, and all non-string types, take DATA_LENGTH.
				if (Context.ServerInfo.ServerVersionNumber >= 90000 && typeModel.IsString)
					typeModel.Length = reader.GetInt32(reader.GetOrdinal("CHAR_LENGTH"));
				else
					typeModel.Length = reader.GetInt32(reader.GetOrdinal("DATA_LENGTH"));
			}
			
			model.DataType = dtoDataType;
			if (((IPropertyProvider)Context.ServerInfo).IsPropertySupported("SupportsCharLengthSemantics"))
			{
				int charUsedOrdinal = reader.GetOrdinal ("CHAR_USED");
				
				if (charUsedOrdinal != -1)
				{
					string charUsed = reader.GetString (charUsedOrdinal);
				
					if (!string.IsNullOrEmpty (charUsed))
					{
						// "B" in any case maps to "Byte", and any other non-empty value maps to
						// "Char". A null or empty CHAR_USED leaves CharUsed unset.
						if (string.Compare (charUsed, "B", true) == 0)
							model.CharUsed = "Byte";
						else
							model.CharUsed = "Char";
					}
				}
			}

			AttachToOwner(model, tableName);
		}
	}
	#endregion

	#region Clusters
	/// <summary>
	/// Retrieves information about cluster creation options
	/// </summary>
	internal class ClusterReader : OracleReaderBase
	{
		/// <summary>
		/// Set in BeforeFetch and used by every Read call, so BeforeFetch must run before fetching.
		/// </summary>
		IDbObjectModel oracleSchema;
		public ClusterReader()
			: base("Clusters")
		{ }

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			oracleSchema = Context.GetRootModel(DbObjectType.Database);
		}

		public override string GetQuery(string filter)
		{
			return BuildQuery("Cluster", filter);
		}

		public override void Read(IDataReader reader)
		{
			ObjectModelName clusterName = new ObjectModelName(Context.NameConverter, null)
			{
				Parts = { { "Name", reader.GetString(reader.GetOrdinal("cluster_name")) } }
			};
			// The cluster name has only a Name part, and its root and parent both point at the
			// database model.
			clusterName.RootUID = clusterName.ParentUID = oracleSchema.UID;

			OracleClusterModel model = new OracleClusterModel(clusterName, GetRootModel());
			model.ClusterType = reader.GetString(reader.GetOrdinal("CLUSTER_TYPE"));
			model.HashKey = reader.GetInt64(reader.GetOrdinal("HASHKEYS"));

			// Hash settings are read only when HASHKEYS is positive. Otherwise the function is
			// empty and single-table is false.
			if (model.HashKey > 0)
			{
				string func = reader.GetString(reader.GetOrdinal("FUNCTION"));
				// For these three labels the text from hash_expression is stored instead. For
				// example, FUNCTION "HASH EXPRESSION" stores that column's expression, while any
				// other label is kept as it is.
				if (func == "DEFAULT2" || func == "DEFAULT" || func == "HASH EXPRESSION")
					func = reader.GetString(reader.GetOrdinal("hash_expression"));

				model.HashFunction = func;
				model.IsSingleTable = reader.GetString(reader.GetOrdinal("SINGLE_TABLE")).Trim() == "Y";
			}
			else
			{
				model.HashFunction = string.Empty;
				model.IsSingleTable = false;
			}

			var value = reader.GetValue(reader.GetOrdinal("degree"));
			// A NULL degree or instances becomes null, but a NULL cache becomes an empty string.
			// Non-null values are trimmed.
			model.Degree = value == DBNull.Value ? null : value.ToString().Trim();

			value = reader.GetValue(reader.GetOrdinal("instances"));
			model.Instances = value == DBNull.Value ? null : value.ToString().Trim();

			value = reader.GetValue(reader.GetOrdinal("cache"));
			model.Caching = value == DBNull.Value ? String.Empty : value.ToString().Trim();

			model.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));			
			PhysicalOptions physicalOptions = new PhysicalOptions(false);
			// Built with false here and with true in the index reader. Initialize reads storage
			// settings from this same row.
			physicalOptions.Initialize(reader, model, GetServerInfo().ServerVersionNumber);
			model.PhysicalOptions = physicalOptions;
			
			model.RowDependencies = reader.GetString(reader.GetOrdinal("DEPENDENCIES"));

			string s = reader.GetString(reader.GetOrdinal("KEY_SIZE"));

			// KEY_SIZE is parsed only when non-empty. Convert.ToInt64 throws on non-numeric text.
			if (s != null && s != string.Empty)
				model.Size = Convert.ToInt64(s);

			s = reader.GetString(reader.GetOrdinal("TEMPORARY"));
			// TEMPORARY "Y" matches in any case.
			model.IsTemporary = string.Compare(s, "Y", true) == 0;

			if (model.IsTemporary)
			{
				s = reader.GetString(reader.GetOrdinal("DURATION"));
				// DURATION is read only for temporary clusters. Any value containing "SESSION", in
				// any case, marks session duration.
				model.IsTemporarySession = s.IndexOf ("SESSION", StringComparison.InvariantCultureIgnoreCase) != -1;
			}

				model.RowMovement = reader.GetString(reader.GetOrdinal("ROW_MOVEMENT"));

				// READ_ONLY is read only when the server supports the property, and "YES" matches
				// in any case.
				if (((IPropertyProvider)Context.ServerInfo).IsPropertySupported("SupportsReadonlyTableProperty"))
				{
					model.ReadOnly =
						string.Compare(
							reader.GetString(reader.GetOrdinal("READ_ONLY")), "YES", true) == 0;
				}

				model.ObjectName = reader.GetString(reader.GetOrdinal("TABLE_TYPE"));
				// A non-empty TABLE_TYPE marks the cluster as object-based.
				if (!string.IsNullOrEmpty(model.ObjectName))
					model.IsObjectBased = true;

				model.ObjectOwner = reader.GetString(reader.GetOrdinal("TABLE_TYPE_OWNER"));
				// OBJECT_ID_TYPE is uppercased before the compare, so "user-defined" also matches.
				model.ObjectIdentifierIsPrimaryKey = reader.GetString(reader.GetOrdinal("OBJECT_ID_TYPE")).ToUpper() == "USER-DEFINED";

				if (((IPropertyProvider)Context.ServerInfo).IsPropertySupported("SupportsCompression"))
					model.Compression = reader.GetString(reader.GetOrdinal("COMPRESSION"));

			model.IndexName = reader.GetString(reader.GetOrdinal("INDEX_NAME"));
			model.Status = reader.GetString(reader.GetOrdinal("STATUS"));
			// Missing creation and DDL times fall back to DateTime.MinValue.
			model.CreateDate = ReaderExtensions.GetValueOrDefault<DateTime>(reader, "CREATED", DateTime.MinValue);
			model.ModifyDate = ReaderExtensions.GetValueOrDefault<DateTime>(reader, "LAST_DDL_TIME", DateTime.MinValue);
			model.Parent = AddReference(oracleSchema.Name, DbObjectType.Database, DbObjectReferenceType.DependsOnView);
			// The parent reference is tied directly to the cached database model, so it does not
			// need to be resolved by name.
			model.Parent.Object = oracleSchema;

			Register(model, null);
		}
	}
	#endregion

	#region DB Links
	/// <summary>
	/// Retrieves information about database links
	/// </summary>
	class DatabaseLinkReader : OracleReaderBase
	{
		IDbObjectModel oracleSchema;
		public DatabaseLinkReader()
			: base("Database Links")
		{ }

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			oracleSchema = Context.GetRootModel(DbObjectType.Database);
		}

		public override string GetQuery(string filter)
		{
			return BuildQuery("DatabaseLink", filter);
		}

		public override void Read(IDataReader reader)
		{
			var dbLink = new OracleDatabaseLinkModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());

			// A -1 from FindFieldIndex means the row lacks the column. The reader then uses the
			// alternate name, and the same fallback applies to USERNAME/USERID and CREATED/CTIME.
			int i = FindFieldIndex(reader, "DB_LINK");

			if (i == -1)
				i = reader.GetOrdinal("NAME");

			dbLink.Name = reader.GetString(i);

			i = FindFieldIndex(reader, "USERNAME");

			if (i == -1)
				i = reader.GetOrdinal("USERID");

			string userName = reader.GetString(i);

			// An empty user name gives "CONNECTED_USER", and "CURRENT_USER" is kept. Any other
			// name, such as "SCOTT", is stored as the fixed user.
			if (userName.Length == 0)
				dbLink.ConnectTo = "CONNECTED_USER";
			else if (userName == "CURRENT_USER")
				dbLink.ConnectTo = "CURRENT_USER";
			else
				dbLink.ConnectTo = userName;

			dbLink.ServiceName = reader.GetString(reader.GetOrdinal("HOST"));

			i = FindFieldIndex(reader, "CREATED");

			if (i == -1)
				i = reader.GetOrdinal("CTIME");

			dbLink.CreateDate = reader.GetDateTime(i);
			// Here the root and parent UIDs are set on the model itself. The cluster and function
			// readers set them on the name.
			dbLink.RootUID = dbLink.ParentUID = oracleSchema.UID;
			dbLink.Parent = AddReference(oracleSchema.Name, DbObjectType.Database, DbObjectReferenceType.DependsOnView);

			Register(dbLink, null);
		}
	}
	#endregion

	#region Functions
	/// <summary>
	/// Retrieves information about functions
	/// </summary>
	internal class FunctionReader : OracleReaderBase
	{
		IDbObjectModel schemaModel;

		public FunctionReader()
			: base(FunctionsLabel)
		{ }

		public static string FunctionsLabel = "Functions";

		public override string GetQuery(string filter)
		{
			return BuildQuery("Function", filter);
		}

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			schemaModel = Context.GetRootModel(DbObjectType.Database);
		}

		public override void Read(IDataReader reader)
		{
			// The function name has Schema and Name parts, with the schema taken from the cached
			// database model.
			var modelName = new ObjectModelName(Context.NameConverter, null){
				Parts = {	{ "Schema", schemaModel.Name},
				{"Name", reader.GetString(reader.GetOrdinal("object_name"))}
				}
			};

			modelName.RootUID = modelName.ParentUID = schemaModel.UID;
			OracleFunctionModel function = new OracleFunctionModel(modelName, GetRootModel());
			function.Status = reader.GetString(reader.GetOrdinal("status"));
			// GetDateTime needs non-null created and last_ddl_time values.
			function.CreateDate = reader.GetDateTime(reader.GetOrdinal("created"));
			function.ModifyDate = reader.GetDateTime(reader.GetOrdinal("last_ddl_time"));
			function.Parent = AddReference(schemaModel.Name, DbObjectType.Database, DbObjectReferenceType.DependsOnView);
			function.Parent.Object = schemaModel;

			Register(function, null);
		}
	}
	#endregion

	#region Columns
	internal class MaterializedViewColumnsReader : OracleColumnReader
	{
		public MaterializedViewColumnsReader()
			: base(DbObjectType.MaterializedView, "Columns of Materialized View")
		{ }

		public override string GetQuery(string filter)
		{
			return BuildQuery("Columns of Materialized View", filter);
		}

		public override void Read(IDataReader reader)
		{
			// The base ReadColumn builds the column from the row. This override only attaches it
			// to the view named by TABLE_NAME.
			OracleColumnModel model = base.ReadColumn(reader);

			string viewName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
			AttachToOwner(model, viewName);
		}
	}
	#endregion

	#region Materialized View Indexes
	internal class MaterializedViewIndexColumnsReader : RepositoryObjectBase
	{
		readonly DbObjectType _owner;
		/// <summary>
		/// The type flag combines the given owner kind with Index.
		/// </summary>
		public MaterializedViewIndexColumnsReader(DbObjectType objectOwner)
			: base(objectOwner | DbObjectType.Index, "Index Columns of Materialized View")
		{
			_owner = objectOwner;
		}

		public override string GetQuery(string filter)
		{
			return BuildQuery("Index Columns of Materialized View", filter);
		}

		public override void Read(IDataReader reader)
		{
			string ownerName = reader.GetString(reader.GetOrdinal("table_name"));
			string name = reader.GetString(reader.GetOrdinal("index_name"));
			string column = reader.GetString(reader.GetOrdinal("column_name"));
			// The cast needs an OracleIndexModel registered under this name, as the materialized
			// view index reader creates, so that reader must run first.
			OracleIndexModel parentConstraint = (OracleIndexModel)FindObjectModel(name, ownerName);
			string indexType = reader.GetString(reader.GetOrdinal("descend"));
			
			// There is one row per indexed column, and each row adds a column reference plus its
			// sort direction from "descend".
			var columnRef = AddReferenceDependency(parentConstraint, column, DbObjectType.Column, DbObjectReferenceType.Column);
			parentConstraint.SetIndexItemInfo(columnRef, new IndexItemInfo(null, indexType, false));

		}
	}
	#endregion

	#region Indexes
	internal class MaterializedViewIndexReader : RepositoryObjectBase
	{
		public MaterializedViewIndexReader()
			: base(DbObjectType.MaterializedView, "Materialized View Indexes")
		{ }

		public override string GetQuery(string filter)
		{
			return BuildQuery("Materialized View Indexes", filter);
		}

		public override void Read(IDataReader reader)
		{
			var model = new OracleIndexModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());
			string viewName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
			model.Name = reader.GetString(reader.GetOrdinal("INDEX_NAME"));

			model.IsUnique =
				reader.GetString(reader.GetOrdinal("UNIQUENESS")) == "UNIQUE";

			string indexType = reader.GetString(reader.GetOrdinal("INDEX_TYPE"));
			// ConvertIndexType strips "/REV" itself, so "NORMAL/REV" maps to Default, and the
			// check below then sets IsReverse.
			model.IndexType = ConvertIndexType(indexType);

			if (indexType.EndsWith("/REV"))
			{
				indexType = indexType.Substring(0, indexType.IndexOf("/REV"));
				model.IsReverse = true;
			}

			// Only the plain Bitmap type sets IsBitmap. BitmapFunctionBased does not.
			model.IsBitmap = model.IndexType == IndexTypes.Bitmap;

			if (((IPropertyProvider)Context.ServerInfo).IsPropertySupported("SupportsIndexVisibility"))
			{
				model.IsVisible =
					String.Equals(reader.GetString(reader.GetOrdinal("VISIBILITY")), "VISIBLE", StringComparison.InvariantCultureIgnoreCase);
			}

			model.TablespaceName = reader.GetString(reader.GetOrdinal("TABLESPACE_NAME"));


			// LOGGING is optional. When it is missing or NULL, Logging is an empty string.
			int logging = FindFieldIndex(reader, "LOGGING");

			if (logging >= 0)
			{
				object value = reader.GetValue(logging);

				model.Logging = value == DBNull.Value ?
					string.Empty :
					value.ToString();
			}
			else
				model.Logging = string.Empty;

			string s = reader.GetString(reader.GetOrdinal("DEGREE"));

			// Empty DEGREE or INSTANCES values leave the model's defaults. Other values are
			// trimmed.
			if (!string.IsNullOrEmpty(s))
				model.Degree = s.Trim();

			s = reader.GetString(reader.GetOrdinal("INSTANCES"));

			if (!string.IsNullOrEmpty(s))
				model.Instances = s.Trim();

			int partitioned = FindFieldIndex(reader, "PARTITIONED");

			// PARTITIONED is read only when the row has it, and "YES" matches in any case.
			if (partitioned > -1)
				model.IsPartitioned = string.Equals(reader.GetString(partitioned), "YES", StringComparison.OrdinalIgnoreCase);

			model.Status = reader.GetString(reader.GetOrdinal("STATUS"));

			model.CompressionState = reader.GetString(reader.GetOrdinal("COMPRESSION"));
			// The prefix length is read only when compression is exactly "ENABLED".
			if (model.CompressionState == "ENABLED")
				model.Compress = reader.GetInt32(reader.GetOrdinal("PREFIX_LENGTH"));

			if (model.IndexType == IndexTypes.DomainIndex)
			{
				model.IndexTypeOwner = reader.GetString(reader.GetOrdinal("ITYP_OWNER"));
				model.IndexTypeName = reader.GetString(reader.GetOrdinal("ITYP_NAME"));
				// PARAMETERS is trimmed and uppercased before matching and is stored that way.
				// Either JSON marker, if present, sets IsJsonSearch.
				string parameters = reader.GetString(reader.GetOrdinal("PARAMETERS")).Trim().ToUpper();
				model.IsJsonSearch = parameters.Contains("SECTION GROUP CTXSYS.JSON_SECTION_GROUP SYNC (ON COMMIT)") ||
                               parameters.Contains("SIMPLIFIED_JSON");
				model.Parameters = parameters;
			}

			// A non-null CONSTRAINT_TYPE adds a UniqueKey reference named after this index.
			if (reader.GetValue(reader.GetOrdinal("CONSTRAINT_TYPE")) != DBNull.Value)
			{
				AddReferenceDependency(model, model.Name, DbObjectType.UniqueKey, DbObjectReferenceType.UniqueKey);
			}

			AttachToOwner(model, viewName);
			// Physical options are filled after the index is attached, using the same row and the
			// server version.
			var physOptions = new PhysicalOptions(true);
			physOptions.Initialize(reader, model, GetServerInfo().ServerVersionNumber);
			model.PhysicalOptions = physOptions;
		}

		/// <summary>
		/// Any "/REV" suffix is removed first, and an empty result maps to Default. "FUNCTION-BASED
		/// NORMAL" is tested before "NORMAL", because the plain NORMAL substring check would also
		/// match it.
		/// </summary>
		private static IndexTypes ConvertIndexType(string declaredType)
		{
			if (declaredType.EndsWith("/REV"))
				declaredType = declaredType.Substring(0, declaredType.IndexOf("/REV"));

			if (string.IsNullOrEmpty(declaredType))
				return IndexTypes.Default;

			if (declaredType.IndexOf("FUNCTION-BASED NORMAL", StringComparison.InvariantCultureIgnoreCase) > -1)
				return IndexTypes.FunctionBasedNormal;

			if (declaredType.IndexOf("NORMAL", StringComparison.InvariantCultureIgnoreCase) > -1)
				return IndexTypes.Default;

			// Exact names, compared after uppercasing, pick the remaining types. For example,
			// "function-based bitmap" maps to BitmapFunctionBased, and unknown names map to
			// Default.
			switch (declaredType.ToUpperInvariant())
			{
				case "BITMAP":
					return IndexTypes.Bitmap;

				case "FUNCTION-BASED BITMAP":
					return IndexTypes.BitmapFunctionBased;

				case "DOMAIN":
					return IndexTypes.DomainIndex;

				case "IOT - TOP":
					return IndexTypes.IOT;

				case "LOB":
					return IndexTypes.LOB;

				default:
					return IndexTypes.Default;
			}
		}
	}
	#endregion

	#region Snapshot Log Columns
	/// <summary>
	/// Retrieves materialized view log columns
	/// </summary>
	internal class MaterializedViewLogColumnsReader : RepositoryObjectBase
	{
		public MaterializedViewLogColumnsReader()
			: base(DbObjectType.MaterializedViewLog, "Columns of Materialized View Log")
		{ }

		public override string GetQuery(string filter)
		{
			return BuildQuery("Columns of Materialized View Log", filter);
		}

		public override void Read(IDataReader reader)
		{
			var model = new OracleColumnModel(new ObjectModelName(Context.NameConverter, null), GetRootModel());

			// The owning model is found by the log table name, not by the master table.
			string tableName = reader.GetString(reader.GetOrdinal("LOG_TABLE"));

			model.Name = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
			// The "primary" column marks columns recorded as primary key columns in the log, with
			// "YES" matched in any case.
			model.IsPrimary = string.Equals(reader.GetString(reader.GetOrdinal("primary")), "YES", StringComparison.OrdinalIgnoreCase);

			var dataType = RemoveParenthesizedText(reader.GetString(reader.GetOrdinal("DATA_TYPE")));

			// The type reference is built directly from the name, without the type helper, so the
			// log column carries no length, precision or scale.
			model.DataType = new DbObjectReference
			{
				Name = dataType,
				ObjectType = DbObjectType.Type,
				ReferenceType = DbObjectReferenceType.DataType
			};

			AttachToOwner(model, tableName);
		}
	}
	#endregion
}
#endregion
