/*
 * Exposes CODENGenerator unchanged as an Oracle generator type under its own fixed type GUID,
 * adding no behavior.
 */
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[Guid("d43c58e6-aecb-4e87-99bc-9b3d4ec60571")]
	public class OracleCODENGenerator : CODENGenerator
	{
		public OracleCODENGenerator(IGeneratorOptions options)
			: base(options)
		{ }
	}
}
