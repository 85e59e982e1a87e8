/*
 * Declares an Oracle subclass of IMEISVGenerator that adds nothing and only hands its options to
 * the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("5a505175-d5c4-440e-875c-ff4457e80507")]
	public class OracleIMEISVGenerator : IMEISVGenerator
	{
		public OracleIMEISVGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
