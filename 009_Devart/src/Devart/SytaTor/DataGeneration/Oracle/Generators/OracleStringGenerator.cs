/*
 * Exposes StringGenerator for the Oracle fixed and variable length character types, with a
 * resource-based name and description, its own options type, and a settings view and view model;
 * no generation logic is added.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// CLOB, NCLOB and LONG are absent from this list, unlike the lorem ipsum and shuffled text
	/// lists; the match uses .* for table and column at priority 0.
	/// </summary>
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgInfo(Name = "GeneratorNameString", Description = "GeneratorDescriptionString", ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 0)]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleStringGeneratorOptions))]
	[DgOptionView(typeof(Devart.SytaTor.DataGeneration.Views.StringGeneratorSettingsView), ViewModelType = typeof(Devart.SytaTor.DataGeneration.Views.StringOptionsViewModel))]
	[Guid("81B2612F-6A7C-4EE6-B24B-9D582DBFA567")]
	public class OracleStringGenerator : StringGenerator
	{
		public OracleStringGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
