/*
 * Exposes AbaRtnGenerator unchanged as an Oracle generator type under its own fixed type GUID,
 * adding no behavior of its own.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("77875da9-5239-4d7b-a1e6-ff064ae6aa6d")]
	public class OracleAbaRtnGenerator : AbaRtnGenerator
	{
		public OracleAbaRtnGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}
