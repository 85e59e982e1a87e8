/*
 * Declares an Oracle subclass of ISSN13Generator that adds nothing and only hands its options to
 * the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("b7ff223f-469e-455d-a616-904201030f7f")]
	public class OracleISSN13Generator : ISSN13Generator
	{
		public OracleISSN13Generator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
