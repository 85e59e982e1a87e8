using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of single-precision numbers: 7 digits, 2 of them after the point, unless a
	/// subclass says otherwise.
	/// </summary>
	[Serializable]
	public class RealGeneratorOptions : NumericGeneratorOptions<float>
	{
		public RealGeneratorOptions()
		{
			precision = 7;
			Scale = 2;
		}

		public RealGeneratorOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
			precision = 7;
			Scale = 2;
		}
	}
}
