/*
 * Binds LoremIpsumGenerator to the Oracle character types, from CHAR and NCHAR up to CLOB and
 * NCLOB, and adds no behaviour; the constructor only forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// No binary or numeric types appear here, only text ones; the match uses .* for table and
	/// column at priority 0 with OracleLoremIpsumGeneratorOptions.
	/// </summary>
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("VARCHAR")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleLoremIpsumGeneratorOptions))]
	[Guid("4017D0F3-65A4-41B0-91B5-266AA41B81A9")]
	public class OracleLoremIpsumGenerator : LoremIpsumGenerator
	{
		public OracleLoremIpsumGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
