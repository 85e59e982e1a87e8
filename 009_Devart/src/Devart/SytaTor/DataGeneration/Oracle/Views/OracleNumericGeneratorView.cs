using System.Windows.Forms;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.Views
{
	/// <summary>
	/// The options of a NUMBER column's generator: the range of its values and the step of the
	/// sequential ones, with the column's scale, within what the column holds.
	/// </summary>
	public class OracleNumericGeneratorView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			var options = (NumericGeneratorOptions<decimal>)ViewModel.Options;
			int decimals = System.Math.Max(0, System.Math.Min(options.Scale, 28));
			AddField(DataGeneratorSR.MinValue, CreateEditor("edMinValue", options, decimals), "Value", nameof(options.MinValue), options);
			AddField(DataGeneratorSR.MaxValue, CreateEditor("edMaxValue", options, decimals), "Value", nameof(options.MaxValue), options);
			AddField(DataGeneratorSR.Increment, CreateEditor("edIncrement", options, decimals), "Value", nameof(options.Increment), options);
		}

		private static NumericUpDown CreateEditor(string name, NumericGeneratorOptions<decimal> options, int decimals)
		{
			return new NumericUpDown
			{
				Name = name,
				DecimalPlaces = decimals,
				Minimum = options.MinAllowedValue,
				Maximum = options.MaxAllowedValue,
				Width = 160
			};
		}
	}
}
