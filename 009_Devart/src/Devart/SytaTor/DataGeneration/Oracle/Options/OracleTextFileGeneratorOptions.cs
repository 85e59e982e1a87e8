using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for reading values from a text file into Oracle character and text columns.
	/// </summary>
	[Serializable]
	public class OracleTextFileGeneratorOptions : TextFileGeneratorOptions
	{
		public OracleTextFileGeneratorOptions()
		{
		}

		public OracleTextFileGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		/// <summary>
		/// A LONG column, which has no length, takes lines of up to 32760 characters; the others
		/// their length (4000 for a LOB).
		/// </summary>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			if (column.DataType.Name == "LONG")
			{
				return 32760;
			}
			return base.GetMaxStringAllowedLenght(column);
		}
	}
}
