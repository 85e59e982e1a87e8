/*
 * Declares an Oracle subclass of IbanGenerator that adds nothing and only hands its options to the
 * base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("94a58fcb-2008-4d75-b0a6-8b3664431a8f")]
	public class OracleIbanGenerator : IbanGenerator
	{
		public OracleIbanGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
