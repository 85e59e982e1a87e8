/*
 * Makes the base table-values generator available for almost every Oracle column type named in its
 * attributes: numeric, character, large-object, binary, date, timestamp, interval and XMLTYPE. It
 * uses Oracle database table-values options. Its match pattern accepts any table and column at
 * priority 0, which is lower than the priority 1 used by the number and XML generators.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators {
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(OracleDatabaseTableValuesGeneratorOptions))]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("BINARY_FLOAT")]
	[Guid("56d97ae1-41a1-4719-b1c4-8f2fb9b9735c")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("INTEGER")]
	[DgGeneratedType("DECIMAL")]
	public class OracleTableValuesGenerator : TableValuesGenerator {
		/// <summary>
		/// Unlike most generators here, the constructor takes the concrete options type instead of
		/// IGeneratorOptions.
		/// </summary>
		public OracleTableValuesGenerator(OracleDatabaseTableValuesGeneratorOptions options)
			: base(options) { }
	}
}
