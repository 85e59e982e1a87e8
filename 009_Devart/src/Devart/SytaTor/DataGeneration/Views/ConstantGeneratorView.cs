using DevExpress.XtraEditors;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a constant generator: its value, in the editor its view model gives.
	/// </summary>
	public class ConstantGeneratorView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			var viewModel = (ConstantGeneratorViewModel)ViewModel;
			BaseEdit editor = viewModel.GetUserDefinedConstantControl();
			editor.Name = "edValue";
			editor.Dock = System.Windows.Forms.DockStyle.Fill;
			if (viewModel.Value != null)
			{
				editor.EditValue = viewModel.Value;
			}
			editor.EditValueChanged += (sender, e) =>
			{
				viewModel.Value = editor.EditValue;
				OnOptionsChanged();
			};
			AddField(DataGeneratorSR.Value, editor, null, null);
		}
	}
}
