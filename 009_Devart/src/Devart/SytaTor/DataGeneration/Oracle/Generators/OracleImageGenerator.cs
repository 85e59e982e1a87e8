/*
 * Declares an Oracle subclass of ImageGenerator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("7b40f541-d97f-4575-996d-dceacfdfca8b")]
	public class OracleImageGenerator : ImageGenerator
	{
		public OracleImageGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
