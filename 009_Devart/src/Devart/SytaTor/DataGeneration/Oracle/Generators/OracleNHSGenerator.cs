/*
 * Declares an Oracle subclass of NHSGenerator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("5115d299-5fc1-4206-a05f-7cbaa1c74e0c")]
	public class OracleNHSGenerator : NHSGenerator
	{
		public OracleNHSGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
