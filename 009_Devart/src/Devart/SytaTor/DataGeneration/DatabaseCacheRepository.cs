using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Keeps the rows of a population from repeating the combinations of values that the tables'
	/// unique groups of columns (GetCacheColumnsGroups, a provider's) must not repeat. A row whose
	/// group's values are all null repeats nothing.
	/// </summary>
	public class DatabaseCacheRepository
	{
		protected DgSettings dgSettings;
		private readonly Dictionary<DgTable, List<KeyValuePair<CacheColumnsGroup, CacheDataSource>>> caches =
			new Dictionary<DgTable, List<KeyValuePair<CacheColumnsGroup, CacheDataSource>>>();

		public DatabaseCacheRepository(DgSettings dgSettings, List<DgTable> dgTables = null)
		{
			this.dgSettings = dgSettings;
			foreach (DgTable table in dgTables ?? new List<DgTable>())
			{
				GetCaches(table);
			}
		}

		/// <summary>
		/// Keeps the row's values (by column name) in the table's groups; false, keeping nothing,
		/// when a group has had them.
		/// </summary>
		public bool TryAddRow(DgTable table, IDictionary<string, object> row)
		{
			var values = GetCaches(table)
				.Select(c => new KeyValuePair<CacheDataSource, object[]>(c.Value, c.Key.Columns.Select(column => GetValue(row, column)).ToArray()))
				.Where(v => v.Value.Any(value => value != null && !(value is System.DBNull)))
				.ToList();
			if (values.Any(v => v.Key.Contains(v.Value)))
			{
				return false;
			}
			values.ForEach(v => v.Key.Add(v.Value));
			return true;
		}

		protected virtual List<CacheColumnsGroup> GetCacheColumnsGroups(DgTable dgTable)
		{
			return new List<CacheColumnsGroup>();
		}

		private List<KeyValuePair<CacheColumnsGroup, CacheDataSource>> GetCaches(DgTable table)
		{
			List<KeyValuePair<CacheColumnsGroup, CacheDataSource>> result;
			if (!caches.TryGetValue(table, out result))
			{
				result = GetCacheColumnsGroups(table).Where(g => g.Columns.Count > 0)
					.Select(g => new KeyValuePair<CacheColumnsGroup, CacheDataSource>(g, CreateDataSource()))
					.ToList();
				caches.Add(table, result);
			}
			return result;
		}

		/// <summary>
		/// The provider's data source when its container has one.
		/// </summary>
		private CacheDataSource CreateDataSource()
		{
			var container = dgSettings?.Container;
			return container != null && container.IsRegistered<CacheDataSource>() ? container.Resolve<CacheDataSource>() : new CacheDataSource();
		}

		private static object GetValue(IDictionary<string, object> row, DgColumn column)
		{
			object value;
			return row.TryGetValue(column.Name, out value) ? value : null;
		}
	}
}
