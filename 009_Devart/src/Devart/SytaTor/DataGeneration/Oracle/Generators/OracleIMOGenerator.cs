/*
 * Declares an Oracle subclass of IMOGenerator with no members of its own; the constructor only
 * forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("6321a1f1-a447-4bb4-b7bd-232da8799e6e")]
	public class OracleIMOGenerator : IMOGenerator
	{
		public OracleIMOGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
