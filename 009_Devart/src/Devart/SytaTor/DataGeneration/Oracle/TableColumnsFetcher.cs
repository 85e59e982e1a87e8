/*
 * Fetches table columns with a query built from the "Columns of Table" key and the given schema
 * name. Reading rows is left to the column reader base.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;

using Devart.SytaTor.Repository;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	internal class TableColumnsFetcher : OracleColumnReader
	{
		/// <summary> MetadataFetcher </summary>
		public TableColumnsFetcher() : base(DbObjectType.Table, "Columns of Table")
		{
		}

		/// <summary> MetadataFetcher </summary>
		public override string GetQuery(string schemaName)
		{
			return GetObjectQuery("Columns of Table", schemaName);
		}
	}
}
