/*
 * Exposes BinaryGenerator for Oracle large binary columns, with resource-based name and
 * description and OracleMaxBinaryGeneratorOptions; the constructor only forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// Only BLOB and LONG RAW are listed, so RAW is not declared for this class.
	/// </summary>
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("LONG RAW")]
	[DgInfo(Name = "GeneratorNameBinary", Description = "GeneratorDescriptionBinary", ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleMaxBinaryGeneratorOptions))]
	[Guid("C43CD3C0-1598-45D5-9AB8-7BA2337A6740")]
	public class OracleMaxBinaryGenerator : BinaryGenerator
	{
		public OracleMaxBinaryGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
