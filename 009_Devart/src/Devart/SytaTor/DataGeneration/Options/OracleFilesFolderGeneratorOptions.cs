/*
 * Supplies Oracle-specific caps for the files-folder generator options by overriding the base hook
 * that reports the longest string allowed for a column.
 */
using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	[Serializable]
	public class OracleFilesFolderGeneratorOptions : Devart.SytaTor.DataGeneration.Options.FilesFolderGeneratorOptions
	{
		public OracleFilesFolderGeneratorOptions()
		{
		}

		public OracleFilesFolderGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			if (column == null)
				return 99999;

			// LONG and LONG RAW columns get 32760 whatever their declared length, matched by name
			// ignoring case.
			if (column.DataType.Name.Equals("LONG", StringComparison.InvariantCultureIgnoreCase) || column.DataType.Name.Equals("LONG RAW", StringComparison.InvariantCultureIgnoreCase))
				return 32760;

			// A zero length falls back to 99999, and otherwise the smaller value wins: 4000 stays
			// 4000, while 200000 becomes 99999.
			if (column.DataType.Length != 0)
				return 99999 < column.DataType.Length ? 99999 : column.DataType.Length;
			else
				return 99999;
		}
	}
}
