using System;
using System.Collections.Generic;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// A fetcher of table and materialized view columns: each row (ALL_TAB_COLS' columns) is a
	/// column model with its data type, added under its TABLE_NAME's root.
	/// </summary>
	internal abstract class OracleColumnReader : ColumnsFetcherBase
	{
		protected OracleColumnReader(DbObjectType type, string name) : base(type, name)
		{
		}

		public override void Read(IDataReader reader)
		{
			var column = new OracleColumnModel(new ObjectModelName(Context.NameConverter), GetModelLocation());
			column.Name = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
			// Parenthesized text is left out, so TIMESTAMP(6) is the type TIMESTAMP; the precision is
			// read from its own column.
			string typeName = RemoveParenthesizedText(reader.GetString(reader.GetOrdinal("DATA_TYPE")));
			IDbObjectReference dataType = Context.TypeHelper.CreateTypeReference(
				new List<Tuple<DataTypeModelProperty, string>> { Tuple.Create(DataTypeModelProperty.Name, typeName) },
				Context.ServerInfo,
				(names, span, type, description) => new DbObjectReference { Name = typeName, ReferenceType = DbObjectReferenceType.PredefinedType, ObjectType = type });
			var model = dataType.Object as OracleDataTypeModel;
			if (model != null)
			{
				if (model.IsFloat || model.IsTimeStamp || model.IsInterval)
				{
					model.Precision = GetInt(reader, "DATA_PRECISION");
					model.Scale = GetInt(reader, "DATA_SCALE");
				}
				else if (!model.IsNonDimentional)
				{
					// From version 9 on, a string's length is in characters (CHAR_LENGTH).
					model.Length = GetServerInformation().ServerVersionNumber >= 90000 && model.IsString ? GetInt(reader, "CHAR_LENGTH") : GetInt(reader, "DATA_LENGTH");
				}
			}
			column.DataType = dataType;
			if (typeName != "XMLTYPE")
			{
				column.DataTypeOwner = reader.GetString(reader.GetOrdinal("DATA_TYPE_OWNER"));
			}
			string charUsed = reader.GetString(reader.GetOrdinal("CHAR_USED"));
			if (!string.IsNullOrEmpty(charUsed))
			{
				column.CharUsed = string.Equals(charUsed, "B", StringComparison.OrdinalIgnoreCase) ? "Byte" : "Char";
			}
			column.Nullable = reader.GetString(reader.GetOrdinal("NULLABLE")) == "Y";
			// The materialized view query has no DATA_DEFAULT, DATA_TYPE_MOD or VIRTUAL_COLUMN.
			column.DefaultValue = ReaderExtensions.GetValueOrDefault<string>(reader, "DATA_DEFAULT", null)?.TrimEnd('\n', '\r', '\t', ' ');
			column.IsReference = ReaderExtensions.GetValueOrDefault<string>(reader, "DATA_TYPE_MOD", null) == "REF";
			column.IsVirtual = ReaderExtensions.GetValueOrDefault<string>(reader, "VIRTUAL_COLUMN", null) == "YES";
			AddChildModel(column, reader.GetString(reader.GetOrdinal("TABLE_NAME")));
		}

		private static int? GetInt(IDataReader reader, string name)
		{
			object value = reader.GetValue(reader.GetOrdinal(name));
			return Convert.IsDBNull(value) ? (int?)null : Convert.ToInt32(value);
		}
	}
}
