/*
 * Declares an Oracle subclass of ISSNGenerator with no members of its own; the constructor only
 * forwards its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("79f61ff3-148f-454f-9d32-29cb948d9f13")]
	public class OracleISSNGenerator : ISSNGenerator
	{
		public OracleISSNGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
