/*
 * Makes QueryValuesGenerator available to Oracle columns across text, binary, numeric, date,
 * timestamp, interval and XMLTYPE types, adding no behaviour of its own.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// Besides the types the constant and Python generators list, this list also names DECIMAL and
	/// INTEGER; the match uses .* for table and column at priority 0.
	/// </summary>
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("DECIMAL")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("INTEGER")]
	[DgGeneratedType("NCHAR")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[Guid("e7891c68-0439-4349-8213-8ae7b81b8fa3")]
	public class OracleQueryValuesGenerator : QueryValuesGenerator
	{
		/// <summary>
		/// Unlike the other constructors here, this one takes QueryValuesGeneratorOptions rather
		/// than IGeneratorOptions, so a caller must supply that options type to construct it.
		/// </summary>
		public OracleQueryValuesGenerator(QueryValuesGeneratorOptions options) : base(options)
		{
		}
	}
}
