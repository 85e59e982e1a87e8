using System.Collections.Generic;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The tables of Oracle schemas to fill (ALL_TABLES, the recycle bin's and index-organized
	/// tables' overflow left out), their columns (ALL_TAB_COLS, as the schema reads them) but the
	/// virtual ones and the identities generated always, which take no values, and their unique
	/// indexes (ALL_INDEXES, ALL_IND_COLUMNS).
	/// </summary>
	internal class OracleDgMetadataProvider : IDgMetadataProvider
	{
		public List<DgTable> GetTables(DgSettings settings, IEnumerable<string> schemas)
		{
			var tables = new List<DgTable>();
			foreach (string schema in schemas)
			{
				QueryHelper.ExecuteReader(settings.ConnectionSupport, "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER = :owner AND IOT_NAME IS NULL"
					+ " AND TABLE_NAME NOT LIKE 'BIN$%' ORDER BY TABLE_NAME", reader =>
				{
					while (reader.Read())
					{
						tables.Add(new DgTable(schema, reader.GetString(0)));
					}
				}, null, ("owner", schema));
			}
			foreach (DgTable table in tables)
			{
				ReadColumns(settings, table);
				ReadIndexes(settings, table);
			}
			return tables;
		}

		private static void ReadColumns(DgSettings settings, DgTable table)
		{
			foreach (OracleColumn column in OracleSchema.ReadColumns(settings.ConnectionSupport, table.Schema, table.Name))
			{
				if (column.IsVirtual || column.IdentityInfo?.GenerationType == OracleIdentityGenerationType.Always)
				{
					continue;
				}
				OracleColumnType type = column.DataType;
				// Only the character and RAW types have a length; the others' DATA_LENGTH is their
				// storage size.
				int length = type.IsString || type.Name == "RAW" ? type.Length : 0;
				table.Columns.Add(new DgColumn(table, column.Name, new DgColumnType(type.Name, length, type.Precision, type.Scale, type))
				{
					Nullable = column.Nullable,
					DefaultValue = column.DefaultValue
				});
			}
		}

		private static void ReadIndexes(DgSettings settings, DgTable table)
		{
			QueryHelper.ExecuteReader(settings.ConnectionSupport, "SELECT i.OWNER, i.INDEX_NAME, c.COLUMN_NAME FROM ALL_INDEXES i, ALL_IND_COLUMNS c"
				+ " WHERE i.TABLE_OWNER = :owner AND i.TABLE_NAME = :name AND i.UNIQUENESS = 'UNIQUE' AND c.INDEX_OWNER = i.OWNER"
				+ " AND c.INDEX_NAME = i.INDEX_NAME ORDER BY i.INDEX_NAME, c.COLUMN_POSITION", reader =>
			{
				OracleIndex index = null;
				while (reader.Read())
				{
					if (index == null || index.Name != reader.GetString(1))
					{
						index = new OracleIndex(reader.GetString(0), reader.GetString(1), true, false, null);
						table.Indexes.Add(index);
					}
					index.AddColumn(reader.GetString(2), false, false);
				}
			}, null, ("owner", table.Schema), ("name", table.Name));
		}
	}
}
