/*
 * Declares an Oracle subclass of ISBN13Generator with no members of its own; the constructor only
 * forwards the options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("ba1b632f-447f-47f6-8b3e-25616c79de13")]
	public class OracleISBN13Generator : ISBN13Generator
	{
		public OracleISBN13Generator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
