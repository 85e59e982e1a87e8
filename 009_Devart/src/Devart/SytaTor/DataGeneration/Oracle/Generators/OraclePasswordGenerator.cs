/*
 * Declares an Oracle subclass of PasswordGenerator that adds nothing and only hands its options to
 * the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("06366c2f-8711-4aac-9747-dd655b5a73ec")]
	public class OraclePasswordGenerator : PasswordGenerator
	{
		public OraclePasswordGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
