/*
 * Declares an Oracle subclass of CUSIPGenerator that adds no members and only hands its options to
 * the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("9da89ba0-772e-4d71-89da-0b0847cf0fd3")]
	public class OracleCUSIPGenerator : CUSIPGenerator
	{
		public OracleCUSIPGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
