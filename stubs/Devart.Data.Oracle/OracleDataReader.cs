// Stands in for Devart.Data.Oracle's OracleDataReader: the stand-in server's (SQLite's) rows (a CLOB
// column's as OracleLob: a column named as one that a table declares CLOB or NCLOB), its columns named
// in upper case as Oracle names unquoted ones, their ProviderType the DbType of their declared type, its errors while reading raised as OracleException.
// GetString reads a NULL as an empty string, GetChar a text's first character; an INTERVAL DAY TO
// SECOND or YEAR TO MONTH column's (declared "TEXT DAY TO SECOND", "TEXT YEAR TO MONTH") value is an OracleIntervalDS or OracleIntervalYM.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Devart.Data.Oracle
{
    public class OracleDataReader : DbDataReader
    {
        private readonly SqliteDataReader _reader;
        private readonly System.Collections.Generic.HashSet<string> _lobColumns;

        internal OracleDataReader(SqliteDataReader reader, System.Collections.Generic.HashSet<string> lobColumns)
        {
            _reader = reader;
            _lobColumns = lobColumns;
        }

        public override int Depth => _reader.Depth;
        public override int FieldCount => _reader.FieldCount;
        public override bool HasRows => _reader.HasRows;
        public override bool IsClosed => _reader.IsClosed;
        public override int RecordsAffected => _reader.RecordsAffected;
        public override object this[int ordinal] => _reader[ordinal];
        public override object this[string name] => _reader[name];

        public override bool Read() => Run(_reader.Read);
        public override bool NextResult() => Run(_reader.NextResult);
        public override void Close() => _reader.Close();
        public override DataTable GetSchemaTable()
        {
            DataTable schema = _reader.GetSchemaTable();
            schema.Columns[SchemaTableColumn.DataType].ReadOnly = false;
            schema.Columns[SchemaTableColumn.ColumnName].ReadOnly = false;
            schema.Columns[SchemaTableColumn.ProviderType].ReadOnly = false;
            foreach (DataRow row in schema.Rows)
            {
                row[SchemaTableColumn.ProviderType] = (int)ProviderType(row["DataTypeName"] as string);
                row[SchemaTableColumn.ColumnName] = ((string)row[SchemaTableColumn.ColumnName]).ToUpperInvariant();
                if (_lobColumns.Contains((string)row[SchemaTableColumn.ColumnName]))
                {
                    row[SchemaTableColumn.DataType] = typeof(OracleLob);
                }
            }
            return schema;
        }
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        public override bool GetBoolean(int ordinal) => _reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        /// <summary>
        /// A text's first character, as the provider reads a CHAR(1) or VARCHAR2(1) column (SQLite's
        /// reader reads a character as a number).
        /// </summary>
        public override char GetChar(int ordinal) => _reader.GetValue(ordinal) is string text && text.Length > 0 ? text[0] : _reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => _reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => _reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _reader.GetDouble(ordinal);
        public override Type GetFieldType(int ordinal)
        {
            switch (_reader.GetDataTypeName(ordinal)?.ToUpperInvariant())
            {
                case "TEXT DAY TO SECOND":
                    return typeof(OracleIntervalDS);
                case "TEXT YEAR TO MONTH":
                    return typeof(OracleIntervalYM);
            }
            return IsLob(ordinal) ? typeof(OracleLob) : _reader.GetFieldType(ordinal);
        }
        public override float GetFloat(int ordinal) => _reader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => _reader.GetName(ordinal).ToUpperInvariant();
        public override int GetOrdinal(string name) => _reader.GetOrdinal(name);
        /// <summary>
        /// A NULL reads as an empty string, as the provider gives it (the code reads nullable
        /// columns with GetString and tests the text).
        /// </summary>
        public override string GetString(int ordinal) => _reader.IsDBNull(ordinal) ? string.Empty : _reader.GetString(ordinal);
        public override object GetValue(int ordinal)
        {
            object value = _reader.GetValue(ordinal);
            if (value is string interval)
            {
                // An interval column's text is read as the provider's interval value.
                switch (_reader.GetDataTypeName(ordinal)?.ToUpperInvariant())
                {
                    case "TEXT DAY TO SECOND":
                        return OracleIntervalDS.Parse(interval);
                    case "TEXT YEAR TO MONTH":
                        return OracleIntervalYM.Parse(interval);
                }
            }
            return IsLob(ordinal) && value is string text ? new OracleLob(text) : value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        /// <summary>
        /// The type code of an Oracle column type as the tables declare it (VARCHAR2(14), NUMBER, …).
        /// </summary>
        private static DbType ProviderType(string declaredType)
        {
            string type = (declaredType ?? string.Empty).Split('(')[0].Trim().ToUpperInvariant();
            switch (type)
            {
                case "VARCHAR2": case "NVARCHAR2": case "VARCHAR": case "CLOB": case "NCLOB": case "LONG":
                    return DbType.String;
                case "CHAR": case "NCHAR":
                    return DbType.StringFixedLength;
                case "NUMBER": case "INTEGER": case "FLOAT":
                    return DbType.Decimal;
                case "DATE": case "TIMESTAMP":
                    return DbType.DateTime;
                case "BLOB": case "RAW":
                    return DbType.Binary;
                default:
                    return DbType.Object;
            }
        }

        private bool IsLob(int ordinal) => _lobColumns.Contains(_reader.GetName(ordinal));
        public override bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);

        private static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (SqliteException e)
            {
                throw new OracleException(e);
            }
        }
    }
}
