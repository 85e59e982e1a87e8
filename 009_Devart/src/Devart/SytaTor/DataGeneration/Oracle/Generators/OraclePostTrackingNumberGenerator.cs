/*
 * Declares an Oracle subclass of PostTrackingNumberGenerator with no members of its own; the
 * constructor only forwards its options to the base.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("dc58fd69-2ab7-427e-ba9f-053ff3e3395b")]
	public class OraclePostTrackingNumberGenerator : PostTrackingNumberGenerator
	{
		public OraclePostTrackingNumberGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}
