/*
 * A wizard page where the user picks where the synchronization script goes: into the editor, into
 * a file, or straight into the database. LoadStateInternal turns the wizard's options into a radio
 * choice. The event handlers keep the file box, browse button and refresh check enabled only for
 * their own choice. SaveState writes the choice back to the options and the wizard, and subclasses
 * can react to the execute choice through OnExecuteToDatabaseChanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization
{
	/// <summary>
	/// What becomes of the synchronization script: opened in a SQL document, saved to a file, or run
	/// on the side that changes (then, Refresh compares again after it). Its choice is kept in the
	/// wizard's options (SynchronizeType, SynchronizationFileName) and OpenScriptInEditor.
	/// </summary>
	public class DatabaseSynchronizationOutputPage<T> : WizardPage where T : IComparisonObject
	{
		protected readonly DatabaseSynchronizationWizard<T> databaseSynchronizationWizard;
		protected RadioButton rbOpenInEditor = new RadioButton { Name = "rbOpenInEditor", AutoSize = true };
		protected RadioButton rbSaveToFile = new RadioButton { Name = "rbSaveToFile", AutoSize = true };
		protected RadioButton rbExecuteToDatabase = new RadioButton { Name = "rbExecuteToDatabase", AutoSize = true };
		protected TextBox edFileName = new TextBox { Name = "edFileName", Dock = DockStyle.Fill };
		protected Button btBrowse = new Button { Name = "btBrowse", Text = CompareSR.BrowseButton, AutoSize = true };
		protected CheckBox chkRefreshAfter = new CheckBox { Name = "chkRefreshAfter", AutoSize = true };
		private readonly Button btSaveCommandLine = new Button { Name = "btSaveCommandLine", Text = CompareSR.SaveCommandLine, AutoSize = true, Dock = DockStyle.Bottom };

		public DatabaseSynchronizationOutputPage(IWizard wizard)
			: base(wizard)
		{
			// Throws InvalidCastException unless the page belongs to a
			// DatabaseSynchronizationWizard of the same object type.
			databaseSynchronizationWizard = (DatabaseSynchronizationWizard<T>)wizard;
			rbOpenInEditor.Text = CompareSR.SynchronizationOutputPage_OpenInEditor;
			rbSaveToFile.Text = CompareSR.SynchronizationOutputPage_SaveToFile;
			rbExecuteToDatabase.Text = CompareSR.SynchronizationOutputPage_ExecuteToDatabase;
			chkRefreshAfter.Text = CompareSR.SynchronizationOutputPage_RefreshAfter;
			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
			// A fixed 16-pixel first column indents the file box and the refresh check under their
			// radio buttons.
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			// All three radio buttons share the layout as their parent, so WinForms keeps exactly
			// one of them checked.
			layout.Controls.Add(rbOpenInEditor, 0, 0);
			layout.SetColumnSpan(rbOpenInEditor, 3);
			layout.Controls.Add(rbSaveToFile, 0, 1);
			layout.SetColumnSpan(rbSaveToFile, 3);
			layout.Controls.Add(edFileName, 1, 2);
			layout.Controls.Add(btBrowse, 2, 2);
			layout.Controls.Add(rbExecuteToDatabase, 0, 3);
			layout.SetColumnSpan(rbExecuteToDatabase, 3);
			layout.Controls.Add(chkRefreshAfter, 1, 4);
			layout.SetColumnSpan(chkRefreshAfter, 2);
			Controls.Add(layout);
			Controls.Add(btSaveCommandLine);
			// Hidden when the wizard cannot save a command line.
			btSaveCommandLine.Visible = databaseSynchronizationWizard.CanSaveAsCommandLine;
			btSaveCommandLine.Click += (s, e) => databaseSynchronizationWizard.SaveAsCommandLine();
			// rbOpenInEditor needs no handler of its own: checking it unchecks one of the other
			// two, and that button's handler then runs.
			rbSaveToFile.CheckedChanged += (s, e) => UpdateControls();
			rbExecuteToDatabase.CheckedChanged += (s, e) =>
			{
				UpdateControls();
				OnExecuteToDatabaseChanged();
			};
			// UpdateButtons runs on each edit because CanContinue depends on the file name.
			edFileName.TextChanged += (s, e) => UpdateButtons();
			btBrowse.Click += (s, e) => BrowseFile();
		}

		public DatabaseSynchronizationWizard<T> DatabaseSynchronizationWizard => databaseSynchronizationWizard;

		/// <summary>
		/// Blocks continuing only when saving to a file with a blank name, for example three
		/// spaces.
		/// </summary>
		protected override bool CanContinue => !rbSaveToFile.Checked || !string.IsNullOrWhiteSpace(edFileName.Text);

		/// <summary>
		/// Run on the choice to run the script on the database, or another choice made instead.
		/// </summary>
		protected virtual void OnExecuteToDatabaseChanged()
		{
		}

		protected override void LoadStateInternal(bool reload)
		{
			IOptionGroup options = databaseSynchronizationWizard.Options;
			string fileName = options.GetValue<string>("SynchronizationFileName");
			// An empty stored name falls back to the synchronization's default path.
			edFileName.Text = string.IsNullOrEmpty(fileName) ? databaseSynchronizationWizard.DatabaseSynchronization.DefaultSynchronizationFilePath : fileName;
			// The stored execute option wins over OpenScriptInEditor; with neither set, saving to
			// a file is chosen.
			if (options.GetValue<SynchronizeType>("SynchronizeType") == SynchronizeType.Execute)
			{
				rbExecuteToDatabase.Checked = true;
			}
			else if (databaseSynchronizationWizard.OpenScriptInEditor)
			{
				rbOpenInEditor.Checked = true;
			}
			else
			{
				rbSaveToFile.Checked = true;
			}
			chkRefreshAfter.Checked = databaseSynchronizationWizard.RefreshAfterSynchronization;
			// Executing is offered only when the side being changed is a database.
			rbExecuteToDatabase.Visible = databaseSynchronizationWizard.DatabaseSynchronization.DestinationProvider.Type == StorageTypes.Database;
			chkRefreshAfter.Visible = true;
			// A stored execute choice whose option is now hidden falls back to the editor.
			if (!rbExecuteToDatabase.Visible && rbExecuteToDatabase.Checked)
			{
				rbOpenInEditor.Checked = true;
			}
			// Runs last so the enabled states match the choice even when no CheckedChanged event
			// fired, which happens when a button was already checked.
			UpdateControls();
		}

		public override void SaveState()
		{
			IOptionGroup options = databaseSynchronizationWizard.Options;
			// Any choice other than execute is saved as Script; OpenScriptInEditor then tells the
			// editor choice apart from the file choice.
			options.SetValue("SynchronizeType", rbExecuteToDatabase.Checked ? SynchronizeType.Execute : SynchronizeType.Script);
			databaseSynchronizationWizard.OpenScriptInEditor = rbOpenInEditor.Checked;
			// The file name is saved even when another choice is made, so it comes back next time.
			options.SetValue("SynchronizationFileName", edFileName.Text);
			// Refresh is kept only when executing; for example, a checked refresh box with save to
			// file saves false.
			databaseSynchronizationWizard.RefreshAfterSynchronization = rbExecuteToDatabase.Checked && chkRefreshAfter.Visible && chkRefreshAfter.Checked;
		}

		private void UpdateControls()
		{
			edFileName.Enabled = btBrowse.Enabled = rbSaveToFile.Checked;
			chkRefreshAfter.Enabled = rbExecuteToDatabase.Checked;
			UpdateButtons();
		}

		private void BrowseFile()
		{
			// Only the file name part seeds the dialog, so C:\out\sync.sql offers sync.sql. Cancel
			// keeps the current text.
			using (var dialog = new SaveFileDialog { Filter = CompareSR.SqlFileFilter, FileName = Path.GetFileName(edFileName.Text) })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					edFileName.Text = dialog.FileName;
				}
			}
		}
	}
}
