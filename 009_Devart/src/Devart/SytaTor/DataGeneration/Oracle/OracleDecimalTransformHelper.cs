using System;
using Devart.SytaTor.DataGeneration.Oracle.Options;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The decimal precision and scale of an Oracle number type, and the number options fitted to
	/// them.
	/// </summary>
	internal static class OracleDecimalTransformHelper
	{
		/// <summary>
		/// The most digits the number options take (their validation refuses more).
		/// </summary>
		private const int MaxPrecision = 26;

		/// <summary>
		/// Gives the options the precision and scale of their column's type, the precision cut to
		/// the 26 digits the options take: a NUMBER without precision (38 digits) makes numbers of 26.
		/// </summary>
		public static void Prepare(OracleDecimalGeneratorOptions options)
		{
			GetPrecisionScale(options.DataType, out int precision, out int scale);
			options.Precision = Math.Min(precision, MaxPrecision);
			options.Scale = scale;
		}

		/// <summary>
		/// The precision and scale in decimal digits: NUMBER(p,s) gives p and s; a NUMBER without
		/// precision and INTEGER 38 digits, without scale scale 0; a FLOAT its binary precision in
		/// decimal digits (FLOAT(126) gives 38), scale 0.
		/// </summary>
		public static void GetPrecisionScale(DgColumnType columnType, out int precision, out int scale)
		{
			if (columnType.Name == "FLOAT")
			{
				precision = (int)Math.Ceiling((columnType.Precision ?? 126) * 0.30103);
				scale = 0;
				return;
			}
			precision = columnType.Precision ?? 38;
			scale = columnType.Scale ?? 0;
		}

		/// <summary>
		/// GetPrecisionScale of the type.
		/// </summary>
		public static void GetPrecisionAndScaleForTransform(this DgColumnType columnType, out int precision, out int scale)
		{
			GetPrecisionScale(columnType, out precision, out scale);
		}
	}
}
