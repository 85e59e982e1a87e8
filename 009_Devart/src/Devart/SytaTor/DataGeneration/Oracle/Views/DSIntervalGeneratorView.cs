/*
 * Builds the options panel of the Oracle INTERVAL DAY TO SECOND generator. It has three groups,
 * for days, time and fraction, each made of a checkbox that switches randomizing on plus From and
 * To editors. All the fields are bound to DSIntervalOptionsViewModel properties.
 */
using System.Windows.Forms;
using Devart.SytaTor.DataGeneration.Oracle.EditingControls;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration.Oracle.Views
{
	/// <summary>
	/// The options of an INTERVAL DAY TO SECOND column's generator: which of the days, the time and
	/// the fraction of a second are random, and their ranges.
	/// </summary>
	internal class DSIntervalGeneratorView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			// The view model must be a DSIntervalOptionsViewModel, otherwise this cast throws
			// InvalidCastException.
			var viewModel = (DSIntervalOptionsViewModel)ViewModel;
			// A checkbox carries its own text, so it gets no label; nameof keeps the bound
			// property names in step with the view model.
			AddField(null, new CheckBox { Name = "chkRandomizeDay", Text = DataGeneratorSR.Days, AutoSize = true }, "Checked", nameof(DSIntervalOptionsViewModel.IsRandomizeDay));
			AddField(DataGeneratorSR.From, CreateEditor("edMinDay", viewModel), "Value", nameof(DSIntervalOptionsViewModel.MinDay));
			AddField(DataGeneratorSR.To, CreateEditor("edMaxDay", viewModel), "Value", nameof(DSIntervalOptionsViewModel.MaxDay));
			AddField(null, new CheckBox { Name = "chkRandomizeTime", Text = DataGeneratorSR.Time, AutoSize = true }, "Checked", nameof(DSIntervalOptionsViewModel.IsRandomizeTime));
			// Times are edited as plain text bound to Text, so the view model receives strings.
			AddField(DataGeneratorSR.From, new TextBox { Name = "edMinTime" }, "Text", nameof(DSIntervalOptionsViewModel.MinTime));
			AddField(DataGeneratorSR.To, new TextBox { Name = "edMaxTime" }, "Text", nameof(DSIntervalOptionsViewModel.MaxTime));
			AddField(null, new CheckBox { Name = "chkRandomizeFraction", Text = DataGeneratorSR.Fraction, AutoSize = true }, "Checked", nameof(DSIntervalOptionsViewModel.IsRandomizeFraction));
			// Ranges from 0, the NumericUpDown default minimum, to 1 with nine decimals, which
			// reaches down to a billionth of a second.
			AddField(DataGeneratorSR.From, new NumericUpDown { Name = "edMinFraction", DecimalPlaces = 9, Maximum = 1 }, "Value", nameof(DSIntervalOptionsViewModel.MinFraction));
			AddField(DataGeneratorSR.To, new NumericUpDown { Name = "edMaxFraction", DecimalPlaces = 9, Maximum = 1 }, "Value", nameof(DSIntervalOptionsViewModel.MaxFraction));
		}

		private static NumericUpDown CreateEditor(string name, DSIntervalOptionsViewModel viewModel)
		{
			// Day limits are read from the view model when the editor is created; with no
			// DecimalPlaces set, the editor shows whole numbers.
			return new NumericUpDown { Name = name, Minimum = viewModel.MinDayValue, Maximum = viewModel.MaxDayValue };
		}
	}
}
