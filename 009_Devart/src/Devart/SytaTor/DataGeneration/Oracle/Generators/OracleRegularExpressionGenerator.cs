/*
 * Makes RegularExpressionGenerator available to Oracle non-character columns, with
 * OracleRegularExpressionGeneratorOptions as its options type; the constructor only forwards the
 * options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// The list holds binary, numeric (including DECIMAL and INTEGER), DATE, timestamp, interval
	/// and XMLTYPE names but none of the character types such as VARCHAR2, CHAR or CLOB; the match
	/// uses .* at priority 0.
	/// </summary>
	[DgGeneratedType("RAW")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("DECIMAL")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("INTEGER")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("TIMESTAMP")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleRegularExpressionGeneratorOptions))]
	[Guid("5625FCE5-6184-4C77-A24B-CD5627271F0E")]
	public class OracleRegularExpressionGenerator : RegularExpressionGenerator
	{
		public OracleRegularExpressionGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
