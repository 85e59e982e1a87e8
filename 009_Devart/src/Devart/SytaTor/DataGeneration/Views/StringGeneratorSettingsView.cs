/*
 * Builds the editors of a string generator: two length spinners and a character box, bound to a
 * StringOptionsViewModel.
 */
using System.Windows.Forms;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a string generator: the lengths (within the column's) and the characters.
	/// </summary>
	public class StringGeneratorSettingsView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			var viewModel = (StringOptionsViewModel)ViewModel;
			// A zero or negative MaxAllowedLength means no limit, so int.MaxValue is used; with
			// 50, both spinners stop at 50.
			int maxLength = viewModel.MaxAllowedLength > 0 ? viewModel.MaxAllowedLength : int.MaxValue;
			AddField(DataGeneratorSR.MinLength, new NumericUpDown { Name = "edMinLength", Maximum = maxLength }, "Value", nameof(StringOptionsViewModel.MinLength));
			AddField(DataGeneratorSR.MaxLength, new NumericUpDown { Name = "edMaxLength", Maximum = maxLength }, "Value", nameof(StringOptionsViewModel.MaxLength));
			AddField(DataGeneratorSR.Characters, new TextBox { Name = "edCharacters", Dock = DockStyle.Fill }, "Text", nameof(StringOptionsViewModel.Characters));
		}
	}
}
