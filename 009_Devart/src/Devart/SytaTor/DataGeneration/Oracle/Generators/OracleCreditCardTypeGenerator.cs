/*
 * Declares an Oracle subclass of CreditCardTypeGenerator that adds nothing and only hands its
 * options to the base constructor.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("21779d8a-8c85-47e8-9ba7-c12ff0cff5a4")]
	public class OracleCreditCardTypeGenerator : CreditCardTypeGenerator
	{
		public OracleCreditCardTypeGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
