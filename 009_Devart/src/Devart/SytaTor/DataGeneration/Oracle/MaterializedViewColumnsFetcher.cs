/*
 * Fetches materialized-view columns with the "Columns of Materialized View" query key, which
 * resolves to one of three query texts depending on privileges and connection type.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	internal class MaterializedViewColumnsFetcher : OracleColumnReader
	{
		/// <summary> MetadataFetcher </summary>
		public MaterializedViewColumnsFetcher() : base(DbObjectType.MaterializedView, "Columns of Materialized View")
		{
		}

		/// <summary> MetadataFetcher </summary>
		public override string GetQuery(string connection)
		{
			return GetObjectQuery("Columns of Materialized View", connection);
		}
	}
}
