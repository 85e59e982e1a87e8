/*
 * Declares an Oracle subclass of EAN13Generator with no members of its own; the constructor only
 * forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("9dc3c201-5542-49ac-97d2-ac3a71e2c106")]
	public class OracleEAN13Generator : EAN13Generator
	{
		public OracleEAN13Generator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
