using System.Windows.Forms;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// A sequential distribution's increment in years and months (the view model's YearIncrement and
	/// MonthIncrement).
	/// </summary>
	public class IntervalDistributionView : ValueDistributionView
	{
		public override void Bind(GeneratorOptionsViewModel viewModel)
		{
			AddField(DataGeneratorSR.Years, new NumericUpDown { Name = "edIncrementYears", Maximum = 9999 }, "Value", viewModel, "YearIncrement");
			AddField(DataGeneratorSR.Months, new NumericUpDown { Name = "edIncrementMonths", Maximum = 11 }, "Value", viewModel, "MonthIncrement");
		}
	}
}
