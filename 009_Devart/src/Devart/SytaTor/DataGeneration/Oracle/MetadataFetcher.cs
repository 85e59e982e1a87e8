/*
 * Builds schema and materialized-view models from query rows. SchemasFetcher remembers the schema
 * name passed to GetQuery and hangs each schema under the server root captured in BeforeFetch. It
 * makes the schema whose name matches exactly the context's root model. MaterializedViewsFetcher
 * places each view under the database root captured in BeforeFetch, so in both classes BeforeFetch
 * must run before Read.
 */
using System;
using System.Data;
using System.Text;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary> MetadataFetcher </summary>
	internal class SchemasFetcher : OracleMetadataFetcher
	{
		/// <summary> MetadataFetcher </summary>
		public SchemasFetcher() : base("Schemas")
		{
		}

		/// <summary> MetadataFetcher </summary>
		public override string GetQuery(string connection)
		{
			// Kept for the name comparison in AddSchemaModel, so GetQuery must run before rows are
			// read.
			this.currentSchemaName = connection;
			return GetObjectQuery("Schema", connection);
		}


		private Devart.SytaTor.IDbObjectModel serverModel;
		private string currentSchemaName;

		/// <summary> MetadataFetcher </summary>
		public override void BeforeFetch()
		{
			base.BeforeFetch();
			serverModel = Context.GetRootModel(DbObjectType.Server);
		}

		/// <summary> MetadataFetcher </summary>
		public override void Read(IDataReader reader)
		{
			var name = new ObjectModelName(Context.NameConverter)
			{ Parts = { { "Name", reader.GetString(0) } } };
			// Schemas sit directly under the server, so root and parent are the same UID.
			name.RootUID = name.ParentUID = serverModel.UID;

			var model = new OracleSchemaModel(name, GetModelLocation());
			model.Members.LoadUpMask = DbObjectType.Schema;
			AddSchemaModel(model);
		}

		private void AddSchemaModel(IDbObjectModel model)
		{
			// The match is ordinal and case-sensitive: "SCOTT" does not match "scott", so only the
			// exact name becomes the root model.
			if (string.Equals(model.Name, this.currentSchemaName, StringComparison.Ordinal))
			{
				Context.SetRootModel(model);
			}

			// The server parent is referenced by type only, with no name.
			model.Parent = new DbObjectReference { ObjectType = DbObjectType.Server };
			AddFetchedModel(model, null);
		}
	}

	/// <summary> MetadataFetcher </summary>
	internal class MaterializedViewsFetcher : OracleMetadataFetcher
	{
		/// <summary> MetadataFetcher </summary>
		public MaterializedViewsFetcher() : base("Materialized Views")
		{
		}

		/// <summary> MetadataFetcher </summary>
		public override void BeforeFetch()
		{
			base.BeforeFetch();
			this.databaseModel = Context.GetRootModel(DbObjectType.Database);
		}

		/// <summary> MetadataFetcher </summary>
		public override string GetQuery(string connection)
		{
			return GetObjectQuery("MaterializedView", connection);
		}

		/// <summary> MetadataFetcher </summary>
		public override void Read(IDataReader reader)
		{
			var rootModel = databaseModel;

			var name = new ObjectModelName(Context.NameConverter)
			{
				Parts = {
					{ "Schema", rootModel.Name },
					{ "Name", reader.GetString(reader.GetOrdinal("object_name")) }
				}
			};
			name.RootUID = name.ParentUID = rootModel.UID;

			var model = new OracleMaterializedViewModel(name, GetModelLocation());
			// Besides the name, the reference carries the database model object itself.
			model.Parent = CreateModelReference(rootModel.Name, DbObjectType.Database, DbObjectReferenceType.Cache);
			model.Parent.Object = rootModel;

			AddFetchedModel(model, null);
		}

		private Devart.SytaTor.IDbObjectModel databaseModel;

	}
}
