/*
 * Declares an Oracle subclass of ISINGenerator with no members of its own; the constructor only
 * forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("84545166-4907-4c26-956c-b7b187720644")]
	public class OracleISINGenerator : ISINGenerator
	{
		public OracleISINGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
