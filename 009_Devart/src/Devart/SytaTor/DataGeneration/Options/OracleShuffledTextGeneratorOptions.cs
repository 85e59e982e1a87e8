/*
 * Caps generated string length for shuffled-text options on Oracle columns, with a 9999 ceiling
 * instead of the base rule.
 */
using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	[Serializable]
	public class OracleShuffledTextGeneratorOptions : ShuffledTextGeneratorOptions
	{
		public OracleShuffledTextGeneratorOptions()
		{
		}

		public OracleShuffledTextGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			if (column == null)
				return 9999;

			// LONG and LONG RAW are checked before the declared length, so they always get 32760,
			// even above the 9999 ceiling.
			if (column.DataType.Name.Equals("LONG", StringComparison.InvariantCultureIgnoreCase) || column.DataType.Name.Equals("LONG RAW", StringComparison.InvariantCultureIgnoreCase))
				return 32760;

			// A length of 0 yields 9999, and any other length is clamped: 2000 gives 2000, while
			// 50000 gives 9999.
			if (column.DataType.Length != 0)
				return 9999 < column.DataType.Length ? 9999 : column.DataType.Length;
			else
				return 9999;
		}
	}
}
