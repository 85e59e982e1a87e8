/*
 * Declares an Oracle subclass of ISMNGenerator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("9e752bb9-3326-4ef5-b9ce-b7f021f1d82e")]
	public class OracleISMNGenerator : ISMNGenerator
	{
		public OracleISMNGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
