using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Provides options for generation of double-precision floating point numbers for Oracle
	/// BINARY_DOUBLE columns.
	/// </summary>
	[Serializable]
	public class OracleBinaryDoubleGeneratorOptions : FloatGeneratorOptions
	{
		public OracleBinaryDoubleGeneratorOptions() : this(null, null)
		{
		}

		public OracleBinaryDoubleGeneratorOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
			// As for BINARY_FLOAT, the starting limits are the default range cut to whole numbers.
			MinValue = Math.Truncate(DefaultMinValue);
			MaxValue = Math.Truncate(DefaultMaxValue);
			Increment = 1d;
		}
	}
}
