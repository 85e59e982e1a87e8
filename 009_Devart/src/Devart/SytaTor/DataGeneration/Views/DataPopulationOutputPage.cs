/*
 * A wizard page that chooses where the generated rows go: executed, opened in an editor, or saved
 * to a script file. OnEnter copies the presenter's Output and FileName into three radio buttons
 * and a file box, and OnLeave writes them back. UpdateControls enables the file box and the browse
 * button only for saving, and tells the wizard whether Next is allowed.
 */
using System.IO;
using System.Windows.Forms;
using Devart.Shell.Controls;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// Where the population's rows go: into the database, a SQL document or a script file.
	/// </summary>
	internal class DataPopulationOutputPage : ScalableControl, IWizardPageView<DataPopulationWizardPresenter>
	{
		/// <summary>
		/// The three radio buttons sit in one layout panel, so checking one unchecks the others.
		/// </summary>
		private readonly RadioButton rbExecute = new RadioButton { Name = "rbExecute", Text = DataGeneratorSR.OutputExecute, AutoSize = true, Checked = true };
		private readonly RadioButton rbOpenInEditor = new RadioButton { Name = "rbOpenInEditor", Text = DataGeneratorSR.OutputOpenInEditor, AutoSize = true };
		private readonly RadioButton rbSaveToFile = new RadioButton { Name = "rbSaveToFile", Text = DataGeneratorSR.OutputSaveToFile, AutoSize = true };
		private readonly TextBox edFileName = new TextBox { Name = "edFileName", Dock = DockStyle.Fill };
		private readonly Button btBrowse = new Button { Name = "btBrowse", Text = "...", AutoSize = true };

		public DataPopulationOutputPage()
		{
			Name = "OutputPage";
			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.Controls.Add(rbExecute, 0, 0);
			layout.SetColumnSpan(rbExecute, 3);
			layout.Controls.Add(rbOpenInEditor, 0, 1);
			layout.SetColumnSpan(rbOpenInEditor, 3);
			layout.Controls.Add(rbSaveToFile, 0, 2);
			layout.SetColumnSpan(rbSaveToFile, 3);
			layout.Controls.Add(new Label { Text = DataGeneratorSR.OutputFileName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
			layout.Controls.Add(edFileName, 1, 3);
			layout.Controls.Add(btBrowse, 2, 3);
			Controls.Add(layout);
			// Only the save button's changes matter here: switching between the other two leaves
			// the file controls and CanContinue as they were.
			rbSaveToFile.CheckedChanged += (s, e) => UpdateControls();
			edFileName.TextChanged += (s, e) => UpdateControls();
			btBrowse.Click += (s, e) => Browse();
			// Runs before Presenter is set, so the null-conditional call skips the wizard and only
			// the enabled states are set.
			UpdateControls();
		}

		public DataPopulationWizardPresenter Presenter { get; set; }

		public string HelpKeyword => DbHelpKeywords.DataGenerationPopulationOutputPage;

		/// <summary>
		/// A blank or whitespace-only file name blocks Next, and only while saving to a file.
		/// </summary>
		public bool CanContinue => !rbSaveToFile.Checked || edFileName.Text.Trim().Length > 0;

		public void OnEnter()
		{
			rbExecute.Checked = Presenter.Output == DataPopulationOutput.Execute;
			rbOpenInEditor.Checked = Presenter.Output == DataPopulationOutput.OpenInEditor;
			rbSaveToFile.Checked = Presenter.Output == DataPopulationOutput.SaveToFile;
			edFileName.Text = Presenter.FileName ?? string.Empty;
		}

		public void OnLeave()
		{
			// Save to file wins over open in editor, and anything else maps to Execute.
			Presenter.Output = rbSaveToFile.Checked ? DataPopulationOutput.SaveToFile : rbOpenInEditor.Checked ? DataPopulationOutput.OpenInEditor : DataPopulationOutput.Execute;
			// The trimmed name is stored whatever the output is.
			Presenter.FileName = edFileName.Text.Trim();
		}

		public void OnReady()
		{
		}

		private void UpdateControls()
		{
			edFileName.Enabled = btBrowse.Enabled = rbSaveToFile.Checked;
			Presenter?.Wizard.SetButtonsState(Devart.Shell.Wizards.WizardButtons.Next, CanContinue);
		}

		private void Browse()
		{
			// Seeds the dialog with the file name alone, without the typed folder; a chosen path
			// replaces the box's text, which fires UpdateControls again.
			using (var dialog = new SaveFileDialog { Filter = DataGeneratorSR.ScriptFileFilter, DefaultExt = "sql", FileName = Path.GetFileName(edFileName.Text) })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					edFileName.Text = dialog.FileName;
				}
			}
		}
	}
}
