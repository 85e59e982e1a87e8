/*
 * Declares an Oracle subclass of CreditCardGenerator with no members of its own; the constructor
 * only forwards the options to the base.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("0fa86bf5-74ad-4d91-a396-6816bc3891f4")]
	public class OracleCreditCardGenerator : CreditCardGenerator
	{
		public OracleCreditCardGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
