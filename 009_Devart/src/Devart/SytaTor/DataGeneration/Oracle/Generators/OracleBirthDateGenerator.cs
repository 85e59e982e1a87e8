/*
 * Exposes BirthDateGenerator unchanged as an Oracle generator type under its own fixed type GUID,
 * adding no behavior.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("da3802f0-5896-4157-884f-e0324cb0f47e")]
	public class OracleBirthDateGenerator : BirthDateGenerator
	{
		public OracleBirthDateGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}
