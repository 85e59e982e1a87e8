/*
 * Adds to the reader base a helper that builds a metadata query for an object-type key and schema
 * name, using the server information and the schema type of the model location's connection
 * support.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary> MetadataFetcher </summary>
	internal abstract class OracleMetadataFetcher : OracleReaderBase
	{
		/// <summary> MetadataFetcher </summary>
		public OracleMetadataFetcher(string name) : base(name)
		{
		}

		/// <summary> MetadataFetcher </summary>
		protected string GetObjectQuery(string objectType, string schemaName)
		{
			var support = GetModelLocation().FindConnectionSupport();

			return OracleMetadataQueries.GetQuery(objectType, GetServerInformation(), support.SchemaType, schemaName);
		}
	}
}
