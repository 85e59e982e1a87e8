/*
 * Exposes CASINGenerator unchanged as an Oracle generator type under its own fixed type GUID,
 * adding no behavior.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("19ca83e2-2718-489c-bb90-39a5c08795da")]
	public class OracleCASINGenerator : CASINGenerator
	{
		public OracleCASINGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}
