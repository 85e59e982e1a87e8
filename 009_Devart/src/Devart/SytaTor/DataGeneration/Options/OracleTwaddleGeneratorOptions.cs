/*
 * Limits the length of twaddle text generated for Oracle columns by overriding the base
 * maximum-length hook.
 */
using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	[Serializable]
	public class OracleTwaddleGeneratorOptions : TwaddleGeneratorOptions
	{
		public OracleTwaddleGeneratorOptions()
		{
		}

		public OracleTwaddleGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			// A null column yields the 9999 ceiling instead of failing.
			if (column == null)
				return 9999;

			if (column.DataType.Name.Equals("LONG", StringComparison.InvariantCultureIgnoreCase) || column.DataType.Name.Equals("LONG RAW", StringComparison.InvariantCultureIgnoreCase))
				return 32760;

			// A nonzero length is clamped to at most 9999, so 30 gives 30 and 12000 gives 9999,
			// while 0 gives 9999.
			if (column.DataType.Length != 0)
				return 9999 < column.DataType.Length ? 9999 : column.DataType.Length;
			else
				return 9999;
		}
	}
}
