/*
 * Fills the increment editor of a date-time sequential distribution with a day-count spinner and a
 * time text box, each bound to the view model.
 */
using System.Windows.Forms;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// A sequential distribution's increment in days and a time (IDateTimeSequentialDistributionViewModel).
	/// </summary>
	public class DateTimeValueDistributionView : ValueDistributionView
	{
		public override void Bind(GeneratorOptionsViewModel viewModel)
		{
			// Throws InvalidCastException when the view model does not implement
			// IDateTimeSequentialDistributionViewModel.
			var sequential = (IDateTimeSequentialDistributionViewModel)viewModel;
			// The spinner's range comes from the view model's limits, read once when Bind runs.
			AddField(DataGeneratorSR.Days, new NumericUpDown { Name = "edIncrementDays", Minimum = sequential.MinSequentialDateValue, Maximum = sequential.MaxSequentialDateValue },
				"Value", viewModel, nameof(IDateTimeSequentialDistributionViewModel.SequentialDateValue));
			AddField(DataGeneratorSR.Time, new TextBox { Name = "edIncrementTime" }, "Text", viewModel, nameof(IDateTimeSequentialDistributionViewModel.SequentialTimeValue));
		}
	}
}
