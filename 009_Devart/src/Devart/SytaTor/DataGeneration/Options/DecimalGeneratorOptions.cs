using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of decimal numbers; the precision and scale are the column's (28 digits and
	/// scale 0 for a type without them).
	/// </summary>
	[Serializable]
	public class DecimalGeneratorOptions : NumericGeneratorOptions<decimal>
	{
		public DecimalGeneratorOptions()
		{
		}

		public DecimalGeneratorOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		public override void Assign(DgColumn column, DgSettings settings)
		{
			if (column != null)
			{
				SetPrecisionScale(column);
			}
			base.Assign(column, settings);
		}

		protected virtual void SetPrecisionScale(DgColumn column)
		{
			precision = Math.Min(column.DataType.Precision ?? 28, 28);
			Scale = column.DataType.Scale ?? 0;
		}
	}
}
