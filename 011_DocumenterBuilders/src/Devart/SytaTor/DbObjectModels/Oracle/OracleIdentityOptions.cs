using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// How an identity column is generated, as the catalog's ALL_TAB_IDENTITY_COLS gives it: the
	/// generation type and the options of the column's sequence. An option the row does not give
	/// stays null.
	/// </summary>
	public class OracleIdentityOptions
	{
		public string GenerationType { get; set; }

		public bool IsAlways { get; set; }

		public bool IsOnNull { get; set; }

		public string Options { get; set; }

		public decimal? StartWith { get; set; }

		public decimal? IncrementBy { get; set; }

		public decimal? MaxValue { get; set; }

		public decimal? MinValue { get; set; }

		public decimal? CacheSize { get; set; }

		public bool? IsCycle { get; set; }

		public bool? IsOrder { get; set; }

		public bool? IsScale { get; set; }

		public bool? IsExtend { get; set; }

		public bool? IsSession { get; set; }

		public bool? IsKeepValue { get; set; }

		/// <summary>
		/// Reads GENERATION_TYPE and IDENTITY_OPTIONS of the reader's current row (columns
		/// missing or NULL leave their settings null). IDENTITY_OPTIONS is a list of "NAME:
		/// value" pairs joined by commas, such as "START WITH: 1, INCREMENT BY: 1, MAX_VALUE:
		/// 9999999999999999999999999999, MIN_VALUE: 1, CYCLE_FLAG: N, CACHE_SIZE: 20,
		/// ORDER_FLAG: N"; later servers add SCALE_FLAG, EXTEND_FLAG, SESSION_FLAG and
		/// KEEP_VALUE. Names not known are passed over. IsAlways is set for GENERATED ALWAYS,
		/// IsOnNull for BY DEFAULT ON NULL (the column's DEFAULT_ON_NULL, when the row has it).
		/// </summary>
		public void Initialize(IDataReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}
			string generationType = ReadString(reader, "GENERATION_TYPE");
			GenerationType = generationType?.Trim();
			IsAlways = string.Equals(GenerationType, "ALWAYS", StringComparison.OrdinalIgnoreCase);
			Options = ReadString(reader, "IDENTITY_OPTIONS");
			Dictionary<string, string> options = ParseOptions(Options);
			StartWith = GetDecimal(options, "START WITH");
			IncrementBy = GetDecimal(options, "INCREMENT BY");
			MaxValue = GetDecimal(options, "MAX_VALUE");
			MinValue = GetDecimal(options, "MIN_VALUE");
			CacheSize = GetDecimal(options, "CACHE_SIZE");
			IsCycle = GetFlag(options, "CYCLE_FLAG");
			IsOrder = GetFlag(options, "ORDER_FLAG");
			IsScale = GetFlag(options, "SCALE_FLAG");
			IsExtend = GetFlag(options, "EXTEND_FLAG");
			IsSession = GetFlag(options, "SESSION_FLAG");
			IsKeepValue = GetFlag(options, "KEEP_VALUE");
			IsOnNull = !IsAlways && string.Equals(ReadString(reader, "DEFAULT_ON_NULL")?.Trim(), "YES", StringComparison.OrdinalIgnoreCase);
		}

		private static Dictionary<string, string> ParseOptions(string text)
		{
			Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrEmpty(text))
			{
				return options;
			}
			foreach (string pair in text.Split(','))
			{
				int colon = pair.IndexOf(':');
				if (colon > 0)
				{
					options[pair.Substring(0, colon).Trim()] = pair.Substring(colon + 1).Trim();
				}
			}
			return options;
		}

		private static decimal? GetDecimal(Dictionary<string, string> options, string name)
		{
			return options.TryGetValue(name, out string value) && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number) ? number : (decimal?)null;
		}

		private static bool? GetFlag(Dictionary<string, string> options, string name)
		{
			if (!options.TryGetValue(name, out string value) || value.Length == 0)
			{
				return null;
			}
			return string.Equals(value, "Y", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "YES", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The text of the row's column of the name, or null when the row has no such column or
		/// it is NULL.
		/// </summary>
		private static string ReadString(IDataReader reader, string column)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
				{
					return reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
				}
			}
			return null;
		}
	}
}
