/*
 * Makes PythonGenerator available to Oracle columns of nearly every listed type without changing
 * how it generates; the constructor only forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// The list covers text, binary, numeric, DATE, timestamp, interval and XMLTYPE names. Unlike
	/// the query and expression lists, it has no DECIMAL or INTEGER entry, and the match uses .*
	/// for table and column at priority 0.
	/// </summary>
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[Guid("379B2015-4E03-46A4-AA99-D636D5E5AF53")]
	public class OraclePythonGenerator : PythonGenerator
	{
		public OraclePythonGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
