using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The Oracle column type helper of data generation (OracleColumnTypeHelper), which also
	/// tells the types that data can be generated for.
	/// </summary>
	internal class OracleDgColumnTypeHelper : OracleColumnTypeHelper
	{
		/// <summary>
		/// The types the helper describes and the value converter converts; BFILE, ROWID, UROWID and
		/// the user-defined types are not among them.
		/// </summary>
		private static readonly HashSet<string> supportedTypes = new HashSet<string>
		{
			"NUMBER", "FLOAT", "INTEGER", "DECIMAL", "BINARY_FLOAT", "BINARY_DOUBLE", "CHAR", "NCHAR", "VARCHAR", "VARCHAR2", "NVARCHAR2",
			"CLOB", "NCLOB", "LONG", "XMLTYPE", "RAW", "LONG RAW", "BLOB", "DATE", "TIMESTAMP", "TIMESTAMP WITH TIME ZONE",
			"TIMESTAMP WITH LOCAL TIME ZONE", "INTERVAL YEAR TO MONTH", "INTERVAL DAY TO SECOND"
		};

		public bool IsSupportedDataType(DgColumnType columnType)
		{
			return columnType != null && supportedTypes.Contains(columnType.Name);
		}
	}
}
