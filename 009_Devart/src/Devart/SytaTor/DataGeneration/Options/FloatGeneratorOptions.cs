using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of double-precision numbers: 12 digits, 2 of them after the point, unless a
	/// subclass says otherwise.
	/// </summary>
	[Serializable]
	public class FloatGeneratorOptions : NumericGeneratorOptions<double>
	{
		public FloatGeneratorOptions()
		{
			precision = 12;
			Scale = 2;
		}

		public FloatGeneratorOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
			precision = 12;
			Scale = 2;
		}
	}
}
