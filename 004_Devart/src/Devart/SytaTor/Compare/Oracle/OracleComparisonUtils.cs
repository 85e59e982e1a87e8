using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Snapshot;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// The one pair of schemas an Oracle comparison's mapping of two schemas holds, and what an
	/// Oracle snapshot's reader makes of the file.
	/// </summary>
	public static class OracleComparisonUtils
	{
		/// <summary>
		/// The source (or target) schema of the mapping's first included pair; null when none is.
		/// </summary>
		public static string GetMappedSchema(bool source, ISchemaMapping mapping)
		{
			SchemaMappingObject pair = mapping.Items.FirstOrDefault(o => o.Included);
			return pair == null ? null : source ? pair.SourceSchema : pair.TargetSchema;
		}

		/// <summary>
		/// Makes the mapping the one pair of sourceSchema and targetSchema.
		/// </summary>
		public static void CreateSchemaMapping(string sourceSchema, string targetSchema, ISchemaMapping mapping)
		{
			mapping.MappingData.SchemasMap.Clear();
			mapping.MappingData.SchemasMap.Add(sourceSchema, new List<SchemaMappingObject> { new SchemaMappingObject(sourceSchema, targetSchema) });
			mapping.MappingData.SourceSchemas[sourceSchema] = sourceSchema;
			mapping.MappingData.TargetSchemas[targetSchema] = targetSchema;
		}

		public static IDbDataType CreateDataType(string name)
		{
			return string.IsNullOrEmpty(name) ? null : (OracleColumnType)name;
		}

		public static OracleSnapshotInfo CreateSnapshotInfo(string path, SnapshotFile file, string schemaName)
		{
			return new OracleSnapshotInfo
			{
				FileName = path,
				SourceDescription = file.SourceDescription,
				ServerVersion = file.ServerVersion,
				Created = file.Created,
				SchemaName = schemaName
			};
		}
	}
}
