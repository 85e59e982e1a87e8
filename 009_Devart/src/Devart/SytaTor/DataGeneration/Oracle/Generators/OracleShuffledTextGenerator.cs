/*
 * Binds ShuffledTextGenerator to the Oracle character types, CHAR through NCLOB, with no added
 * behaviour; the constructor only forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// Only text types are listed; the match uses .* for table and column at priority 0, and the
	/// options type is OracleShuffledTextGeneratorOptions.
	/// </summary>
	[DgGeneratedType("LONG")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("NVARCHAR2")]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Options.OracleShuffledTextGeneratorOptions))]
	[Guid("C83AFC7C-FAB3-4888-A211-F9746DA313E0")]
	public class OracleShuffledTextGenerator : ShuffledTextGenerator
	{
		public OracleShuffledTextGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
