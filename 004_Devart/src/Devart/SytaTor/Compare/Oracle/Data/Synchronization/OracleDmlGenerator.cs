using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.Data.Synchronization;

namespace Devart.SytaTor.Compare.Oracle.Data.Synchronization
{
	/// <summary>
	/// Oracle's DML of a data synchronization: quoted names, the table's owner when asked, a key
	/// value that is NULL compared with IS NULL; dates as TO_DATE/TO_TIMESTAMP, bytes as HEXTORAW.
	/// </summary>
	public class OracleDmlGenerator : IDmlGenerator
	{
		public string Generate(DataComparisonObject table, RowDifference row, bool sourceToTarget, bool schemaPrefix, IList<object> parameters)
		{
			ComparedObject changed = sourceToTarget ? table.Target : table.Source;
			object[] from = sourceToTarget ? row.SourceValues : row.TargetValues;
			object[] to = sourceToTarget ? row.TargetValues : row.SourceValues;
			if (row.State == ComparisonState.Equal || changed == null || from == null && to == null)
			{
				return null;
			}
			string name = (schemaPrefix && changed.Owner != null ? Quote(changed.Owner) + "." : string.Empty) + Quote(changed.Name);
			if (to == null)
			{
				return "INSERT INTO " + name + " (" + string.Join(", ", table.Columns.Select(Quote)) + ") VALUES ("
					+ string.Join(", ", from.Select(v => Value(v, parameters))) + ")";
			}
			if (from == null)
			{
				return "DELETE FROM " + name + GetWhere(table, to, parameters);
			}
			var set = new List<string>();
			for (int i = 0; i < table.Columns.Count; i++)
			{
				if (!table.KeyColumns.Contains(table.Columns[i]) && !ValuesEqual(from[i], to[i]))
				{
					set.Add(Quote(table.Columns[i]) + " = " + Value(from[i], parameters));
				}
			}
			if (set.Count == 0)
			{
				return null;
			}
			return "UPDATE " + name + " SET " + string.Join(", ", set) + GetWhere(table, to, parameters);
		}

		/// <summary>
		/// NULL, a number as it is, a text quoted, a date as TO_DATE (TO_TIMESTAMP with fractions of
		/// a second), bytes as HEXTORAW.
		/// </summary>
		public string FormatValue(object value)
		{
			switch (value)
			{
				case null:
				case DBNull _:
					return "NULL";
				case string text:
					return Quote(text, '\'');
				case DateTime date:
					return date.Millisecond == 0 && date.Ticks % TimeSpan.TicksPerMillisecond == 0
						? "TO_DATE('" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')"
						: "TO_TIMESTAMP('" + date.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS.FF')";
				case byte[] bytes:
					return "HEXTORAW('" + string.Concat(bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))) + "')";
				case bool flag:
					return flag ? "1" : "0";
				case IFormattable number:
					return number.ToString(null, CultureInfo.InvariantCulture);
				default:
					return Quote(value.ToString(), '\'');
			}
		}

		/// <summary>
		/// WHERE the key columns (all the columns for a table without a key) hold the row's values.
		/// </summary>
		private string GetWhere(DataComparisonObject table, object[] values, IList<object> parameters)
		{
			IList<string> keys = table.KeyColumns.Count > 0 ? table.KeyColumns : table.Columns;
			var conditions = new List<string>();
			foreach (string key in keys)
			{
				object value = values[table.Columns.IndexOf(key)];
				conditions.Add(Quote(key) + (value == null || value is DBNull ? " IS NULL" : " = " + Value(value, parameters)));
			}
			return " WHERE " + string.Join(" AND ", conditions);
		}

		/// <summary>
		/// The value as a literal, or as the next bind variable.
		/// </summary>
		private string Value(object value, IList<object> parameters)
		{
			if (parameters == null)
			{
				return FormatValue(value);
			}
			parameters.Add(value);
			return ":p" + (parameters.Count - 1);
		}

		private static bool ValuesEqual(object a, object b)
		{
			if (a is byte[] x && b is byte[] y)
			{
				return x.SequenceEqual(y);
			}
			if (IsNumber(a) && IsNumber(b))
			{
				return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
			}
			return Equals(a is DBNull ? null : a, b is DBNull ? null : b);
		}

		private static bool IsNumber(object value)
		{
			return value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal;
		}

		private static string Quote(string name)
		{
			return Quote(name, '"');
		}

		private static string Quote(string text, char quote)
		{
			return quote + text.Replace(quote.ToString(), new string(quote, 2)) + quote;
		}
	}
}
