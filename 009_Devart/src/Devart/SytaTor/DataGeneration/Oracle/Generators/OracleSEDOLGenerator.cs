/*
 * Declares an Oracle subclass of SEDOLGenerator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("178d9ec5-3354-46e5-bb35-6edb195b775d")]
	public class OracleSEDOLGenerator : SEDOLGenerator
	{
		public OracleSEDOLGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
