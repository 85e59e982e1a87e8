/*
 * Builds the cache column groups for a table from its unique indexes. For each unique index with
 * at least one column, the index's column names are matched by exact name against the table's
 * columns. The matches, in index order, form one CacheColumnsGroup.
 */
using System.Collections.Generic;
using System.Linq;

using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.GeneralGenerator;

namespace Devart.SytaTor.DataGeneration.GeneralGenerator
{
	/// <summary>
	/// Represents the Oracle database cache repository.
	/// </summary>
	public class OracleDatabaseCacheRepository : DatabaseCacheRepository
	{
		public OracleDatabaseCacheRepository(
			DgSettings dgSettings, List<DgTable> dgTables = null)
			: base(dgSettings, dgTables)
		{
			this.dgSettings = dgSettings;
		}

		protected override List<CacheColumnsGroup> GetCacheColumnsGroups(DgTable dgTable)
		{
			var result = new List<CacheColumnsGroup>();
			AddColumnsIndex(dgTable, result);
			return result;
		}

		private void AddColumnsIndex(DgTable dgTable, List<CacheColumnsGroup> result)
		{
			foreach (OracleIndex index in dgTable.Indexes)
			{
				if (index.IsUnique && index.Columns.Count > 0)
				{
					List<DgColumn> columns = new List<DgColumn>();
					for (int i = 0; i < index.Columns.Count; i++)
					{
						DgColumn column =
							dgTable.Columns.FirstOrDefault(t => t.Name == index.Columns[i]);
						// Names with no matching table column are skipped, so a group can be
						// shorter than its index.
						if (column != null)
						{
							columns.Add(column);
						}
					}

					result.Add(new CacheColumnsGroup(columns));
				}
			}
		}
	}
}
