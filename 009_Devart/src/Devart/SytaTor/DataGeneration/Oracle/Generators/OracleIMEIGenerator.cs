/*
 * Declares an Oracle subclass of IMEIGenerator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("54326e31-c990-4560-8cd2-5cf2c83ee1a7")]
	public class OracleIMEIGenerator : IMEIGenerator
	{
		public OracleIMEIGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
