/*
 * Presents a list of CompileObject items as a forward-only IDataReader so they can feed generic
 * data consumers such as the CSV export. The column set is taken once, by reflection, from the
 * properties that carry ColumnWidthAttribute. Each value is read from the enumerator's current
 * item by column name. Callers must call Read before reading values, and Read returning false
 * marks the end. Most typed getters throw NotSupportedException; GetValue, GetString and GetInt32
 * work through the same name switch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectDataReader : IDataReader, IDisposable, IDataRecord
	{
		/// <summary>
		/// Maps a property name to the index that GetOrdinal and the string indexer use.
		/// </summary>
		private readonly Dictionary<string, int> _ordinals = new Dictionary<string, int>();

		/// <summary>
		/// This is the source of rows; Close sets it to null, and IsClosed tests for that.
		/// </summary>
		private IEnumerator<CompileObject> _enumerator;

		private List<ColumnInfo> _columns;

		private int _recordsAffected;

		public CompileObjectDataReader(IList<CompileObject> objects)
		{
			_enumerator = objects.GetEnumerator();
			// Only properties marked with ColumnWidthAttribute become columns, and they keep their
			// declaration order.
			PropertyInfo[] properties = typeof(CompileObject).GetProperties();
			_columns = new List<ColumnInfo>(properties.Length);
			int num = 0;
			while (num < properties.Length)
			{
				object obj = Enumerable.FirstOrDefault(properties[num].GetCustomAttributes(true), (object t) => t is ColumnWidthAttribute);
				if (obj != null)
				{
					_columns.Add(new ColumnInfo
					{
						Name = properties[num].Name,
						Type = properties[num].PropertyType,
						Size = ((ColumnWidthAttribute)obj).Width
					});
				}
				// Every public property gets an entry, whether or not it became a column. The
				// stored number is its position among all properties, not among the columns.
				_ordinals.Add(properties[num].Name, num);
				num++;
			}
		}

		public void Close()
		{
			_enumerator = null;
		}

		public void Dispose()
		{
			Close();
		}

		public object this[string name] => GetValue(GetOrdinal(name));

		public object this[int i] => GetValue(i);

		public int Depth => throw new NotSupportedException();

		public int FieldCount => _columns.Count;

		public bool IsClosed => _enumerator == null;

		public int RecordsAffected
		{
			get
			{
				return _recordsAffected;
			}
			private set
			{
				_recordsAffected = value;
			}
		}

		public bool GetBoolean(int i)
		{
			throw new NotSupportedException();
		}

		public byte GetByte(int i)
		{
			throw new NotSupportedException();
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			throw new NotSupportedException();
		}

		public char GetChar(int i)
		{
			throw new NotSupportedException();
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			throw new NotSupportedException();
		}

		public IDataReader GetData(int i)
		{
			throw new NotSupportedException();
		}

		public string GetDataTypeName(int i)
		{
			return GetFieldType(i).Name;
		}

		public DateTime GetDateTime(int i)
		{
			throw new NotSupportedException();
		}

		public decimal GetDecimal(int i)
		{
			throw new NotSupportedException();
		}

		public double GetDouble(int i)
		{
			throw new NotSupportedException();
		}

		public Type GetFieldType(int i)
		{
			if (i >= _columns.Count || i < 0)
			{
				throw new IndexOutOfRangeException();
			}
			return _columns[i].Type;
		}

		public float GetFloat(int i)
		{
			throw new NotSupportedException();
		}

		public Guid GetGuid(int i)
		{
			throw new NotSupportedException();
		}

		public short GetInt16(int i)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unboxes the value directly, so a null or non-int value makes the cast throw.
		/// </summary>
		public int GetInt32(int i)
		{
			return (int)GetValue(i);
		}

		public long GetInt64(int i)
		{
			throw new NotSupportedException();
		}

		public string GetName(int i)
		{
			if (i >= _columns.Count || i < 0)
			{
				throw new IndexOutOfRangeException();
			}
			return _columns[i].Name;
		}

		public int GetOrdinal(string name)
		{
			// Unknown names throw InvalidExpressionException instead of returning a sentinel.
			if (!_ordinals.TryGetValue(name, out var value))
			{
				throw new InvalidExpressionException("Invalid name");
			}
			return value;
		}

		/// <summary>
		/// Builds a schema table with one row per exposed column so consumers can discover names,
		/// ordinals, sizes and types before reading. The columns are flagged read-only before any
		/// rows exist, and each row's values are written while the row is still detached, before
		/// Rows.Add.
		/// </summary>
		public DataTable GetSchemaTable()
		{
			DataTable dataTable = new DataTable("SchemaTable")
			{
				Locale = CultureInfo.InvariantCulture,
				MinimumCapacity = 10
			};
			AddSchemaColumns(dataTable);
			for (int i = 0; i < dataTable.Columns.Count; i++)
			{
				dataTable.Columns[i].ReadOnly = true;
			}
			AddSchemaRows(dataTable);
			return dataTable;
		}

		/// <summary>
		/// Because of the as cast, a non-string value yields null instead of throwing.
		/// </summary>
		public string GetString(int i)
		{
			return GetValue(i) as string;
		}

		public object GetValue(int i)
		{
			if (i >= _columns.Count || i < 0)
			{
				throw new IndexOutOfRangeException();
			}
			// Values come from the current item by column name; a column other than Name, Type,
			// Status or Schema throws.
			return _columns[i].Name switch
			{
				"Name" => _enumerator.Current.Name,
				"Type" => _enumerator.Current.Type,
				"Status" => _enumerator.Current.Status,
				"Schema" => _enumerator.Current.Schema,
				_ => throw new Exception(),
			};
		}

		public int GetValues(object[] values)
		{
			// Copies no more values than the smaller of the array length and FieldCount. For
			// example, a two-slot array with four columns receives the first two values, and the
			// method returns 2.
			int num = Math.Min(values.Length, _columns.Count);
			for (int i = 0; i < num; i++)
			{
				values[i] = GetValue(i);
			}
			return num;
		}

		public bool IsDBNull(int i)
		{
			// A null property value is reported as DB null.
			return GetValue(i) == null;
		}

		public bool NextResult()
		{
			throw new NotSupportedException();
		}

		public bool Read()
		{
			// Advances to the next item: the first call moves onto the first object, and false
			// means the list is exhausted.
			return _enumerator.MoveNext();
		}

		/// <summary>
		/// Declares the standard schema-table columns. Defaults fill the fields AddSchemaRows does
		/// not set, such as ProviderType -1 and false for IsLong, IsUnique and IsKey.
		/// </summary>
		private void AddSchemaColumns(DataTable table)
		{
			table.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
			table.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int)).DefaultValue = 0;
			table.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int)).DefaultValue = -1;
			table.Columns.Add(SchemaTableColumn.NumericPrecision, typeof(short));
			table.Columns.Add(SchemaTableColumn.NumericScale, typeof(short));
			table.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
			table.Columns.Add(SchemaTableColumn.ProviderType, typeof(int)).DefaultValue = -1;
			table.Columns.Add(SchemaTableColumn.IsLong, typeof(bool)).DefaultValue = false;
			table.Columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool)).DefaultValue = false;
			table.Columns.Add(SchemaTableColumn.IsUnique, typeof(bool)).DefaultValue = false;
			table.Columns.Add(SchemaTableColumn.IsKey, typeof(bool)).DefaultValue = false;
			table.Columns.Add(SchemaTableColumn.BaseSchemaName, typeof(string));
			table.Columns.Add(SchemaTableColumn.BaseTableName, typeof(string));
			table.Columns.Add(SchemaTableColumn.BaseColumnName, typeof(string));
		}

		private void AddSchemaRows(DataTable table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}
			for (int i = 0; i < _columns.Count; i++)
			{
				DataRow dataRow = table.NewRow();
				dataRow[SchemaTableColumn.ColumnName] = _columns[i].Name;
				dataRow[SchemaTableColumn.ColumnOrdinal] = i;
				dataRow[SchemaTableColumn.ColumnSize] = _columns[i].Size;
				dataRow[SchemaTableColumn.DataType] = _columns[i].Type;
				// Every column is declared nullable, matching IsDBNull treating a null value as DB
				// null.
				dataRow[SchemaTableColumn.AllowDBNull] = true;
				try
				{
					dataRow[SchemaTableColumn.BaseTableName] = "SchemaTable";
				}
				catch (ArgumentException)
				{
					dataRow[SchemaTableColumn.BaseTableName] = string.Empty;
				}
				dataRow[SchemaTableColumn.BaseColumnName] = _columns[i].Name;
				table.Rows.Add(dataRow);
			}
			// Marks the added rows as unchanged so the table reports no pending edits.
			table.AcceptChanges();
		}

		/// <summary>
		/// Holds the name, type and declared width of one exposed column, taken from a property and
		/// its ColumnWidthAttribute.
		/// </summary>
		private class ColumnInfo
		{
			public string Name { get; set; }

			public Type Type { get; set; }

			public int Size { get; set; }
		}
	}
}
