/*
 * Declares an Oracle subclass of ISBNGenerator that adds nothing and only hands its options to the
 * base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("005e8b73-4610-494c-bdb0-c035e0984b61")]
	public class OracleISBNGenerator : ISBNGenerator
	{
		public OracleISBNGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
