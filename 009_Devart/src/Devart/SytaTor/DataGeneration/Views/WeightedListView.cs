using System.Windows.Forms;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a weighted list generator: a grid of its values and their weights, rows added
	/// and deleted as in any grid.
	/// </summary>
	public class WeightedListView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			var viewModel = (WeightedListNestedValuesViewModel)ViewModel;
			var grid = new DataGridView
			{
				Name = "gvValues",
				Height = 160,
				Dock = DockStyle.Fill,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
				RowHeadersVisible = false,
				DataSource = viewModel.Rows
			};
			grid.CellEndEdit += (sender, e) =>
			{
				viewModel.Apply();
				OnOptionsChanged();
			};
			grid.UserDeletedRow += (sender, e) => OnOptionsChanged();
			AddField(DataGeneratorSR.Values, grid, null, null);
		}
	}
}
