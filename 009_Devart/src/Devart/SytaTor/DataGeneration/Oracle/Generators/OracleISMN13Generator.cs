/*
 * Declares an Oracle subclass of ISMN13Generator that adds nothing and only hands its options to
 * the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("7bd88eaa-a2a0-47df-9804-2eb4cc6c3f30")]
	public class OracleISMN13Generator : ISMN13Generator
	{
		public OracleISMN13Generator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
