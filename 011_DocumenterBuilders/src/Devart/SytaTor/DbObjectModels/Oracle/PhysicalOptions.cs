using System;
using System.Data;
using System.Globalization;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The storage settings of a segment (a table, cluster, materialized view log, or an index,
	/// which has no PCT_USED) as the catalog row of the object gives them. A setting the row has
	/// no column for, or holds NULL in, stays null.
	/// </summary>
	public class PhysicalOptions
	{
		/// <summary>
		/// isIndex is true for an index segment (an index, an index-organized table's top
		/// index), whose row has no PCT_USED.
		/// </summary>
		public PhysicalOptions(bool isIndex)
		{
			IsIndex = isIndex;
		}

		public bool IsIndex { get; }

		public int? PctFree { get; set; }

		public int? PctUsed { get; set; }

		public int? InitTrans { get; set; }

		public int? MaxTrans { get; set; }

		public long? InitialExtent { get; set; }

		public long? NextExtent { get; set; }

		public long? MinExtents { get; set; }

		public long? MaxExtents { get; set; }

		public int? PctIncrease { get; set; }

		public int? FreeLists { get; set; }

		public int? FreeListGroups { get; set; }

		public string BufferPool { get; set; }

		/// <summary>
		/// Reads the storage columns (PCT_FREE, PCT_USED, INI_TRANS, MAX_TRANS, INITIAL_EXTENT,
		/// NEXT_EXTENT, MIN_EXTENTS, MAX_EXTENTS, PCT_INCREASE, FREELISTS, FREELIST_GROUPS,
		/// BUFFER_POOL) of the reader's current row, by name and ignoring case; PCT_USED is left
		/// out for an index. The model (the object the row describes) and serverVersion do not
		/// change what is read: the catalog queries give these columns alike for every object and
		/// server version they cover.
		/// </summary>
		public void Initialize(IDataReader reader, IDbObjectModel model, long serverVersion)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}
			PctFree = ReadInt32(reader, "PCT_FREE");
			PctUsed = IsIndex ? null : ReadInt32(reader, "PCT_USED");
			InitTrans = ReadInt32(reader, "INI_TRANS");
			MaxTrans = ReadInt32(reader, "MAX_TRANS");
			InitialExtent = ReadInt64(reader, "INITIAL_EXTENT");
			NextExtent = ReadInt64(reader, "NEXT_EXTENT");
			MinExtents = ReadInt64(reader, "MIN_EXTENTS");
			MaxExtents = ReadInt64(reader, "MAX_EXTENTS");
			PctIncrease = ReadInt32(reader, "PCT_INCREASE");
			FreeLists = ReadInt32(reader, "FREELISTS");
			FreeListGroups = ReadInt32(reader, "FREELIST_GROUPS");
			object bufferPool = ReadValue(reader, "BUFFER_POOL");
			BufferPool = bufferPool == null ? null : Convert.ToString(bufferPool, CultureInfo.InvariantCulture).Trim();
		}

		private static int? ReadInt32(IDataReader reader, string column)
		{
			object value = ReadValue(reader, column);
			return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		private static long? ReadInt64(IDataReader reader, string column)
		{
			object value = ReadValue(reader, column);
			return value == null ? (long?)null : Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value of the row's column of the name, or null when the row has no such column or
		/// it is NULL.
		/// </summary>
		private static object ReadValue(IDataReader reader, string column)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
				{
					return reader.IsDBNull(i) ? null : reader.GetValue(i);
				}
			}
			return null;
		}
	}
}
