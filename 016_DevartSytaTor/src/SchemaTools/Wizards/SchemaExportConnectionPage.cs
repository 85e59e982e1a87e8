/*
 * Lets the user pick the export's connection, schema and output file for SchemaExportWizard, or
 * load them all from a project. It follows the same cycle as the script page: LoadStateInternal
 * fills the controls from the wizard and saves them back, and control events save through
 * OnChanged unless IsLoading is set. It differs during a load: OnConnectionChanged ignores a
 * change to no connection and leaves the schema choice to LoadStateInternal, which prefers the
 * wizard's database.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.SchemaTools.Wizards.ViewModels;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The export's connection (one of the user's of the provider), its database, the script file;
	/// or a project that gives them all. The wizard takes each as it is chosen.
	/// </summary>
	internal class SchemaExportConnectionPage : WizardPage
	{
		private readonly ComboBox cbConnection = new ComboBox { Name = "cbConnection", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly ComboBox cbDatabase = new ComboBox { Name = "cbDatabase", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox edFile = new TextBox { Name = "edFile", Dock = DockStyle.Fill };
		private readonly Button btBrowse = new Button { Name = "btBrowse", Text = "...", AutoSize = true };
		private readonly Button btOpenProject = new Button { Name = "btOpenProject", Text = SchemaToolsSR.OpenProject, AutoSize = true };
		private readonly ExecuteScriptConnectionViewModelBase viewModel;

		public SchemaExportConnectionPage(IWizard wizard)
			: base(wizard)
		{
			// The view model from the wizard's container supplies both the connection list and
			// each connection's schemas.
			viewModel = ExportWizard.Container.Resolve<ExecuteScriptConnectionViewModelBase>(ExportWizard.Container);
			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.Controls.Add(new Label { Text = SchemaToolsSR.ConnectionLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			layout.Controls.Add(cbConnection, 1, 0);
			layout.SetColumnSpan(cbConnection, 2);
			layout.Controls.Add(new Label { Text = SchemaToolsSR.SchemaLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			layout.Controls.Add(cbDatabase, 1, 1);
			layout.SetColumnSpan(cbDatabase, 2);
			layout.Controls.Add(new Label { Text = SchemaToolsSR.OutputFileLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
			layout.Controls.Add(edFile, 1, 2);
			layout.Controls.Add(btBrowse, 2, 2);
			layout.Controls.Add(btOpenProject, 1, 3);
			Controls.Add(layout);
			cbConnection.SelectedIndexChanged += (sender, e) => OnConnectionChanged();
			cbDatabase.SelectedIndexChanged += (sender, e) => OnChanged();
			edFile.TextChanged += (sender, e) => OnChanged();
			btBrowse.Click += (sender, e) => BrowseFile();
			btOpenProject.Click += (sender, e) => OpenProject();
		}

		private SchemaExportWizard ExportWizard => (SchemaExportWizard)Wizard;

		/// <summary>
		/// The output file must be non-blank but is not checked for existence; the schema may stay
		/// unselected.
		/// </summary>
		protected override bool CanContinue => cbConnection.SelectedItem != null && edFile.Text.Trim().Length > 0;

		protected override void LoadStateInternal(bool reload)
		{
			cbConnection.Items.Clear();
			foreach (IDataConnection connection in viewModel.Connections)
			{
				cbConnection.Items.Add(new ConnectionItem(connection.ConnectionSupport));
			}
			IDataConnectionSupport current = ExportWizard.ConnectionSupport;
			// The wizard's connection is appended when no listed item holds the same object, so a
			// connection from a project can still be selected.
			if (current != null && cbConnection.Items.Cast<ConnectionItem>().All(i => i.ConnectionSupport != current))
			{
				cbConnection.Items.Add(new ConnectionItem(current));
			}
			cbConnection.SelectedItem = cbConnection.Items.Cast<ConnectionItem>().FirstOrDefault(i => i.ConnectionSupport == current);
			// Runs after the connection has been selected, so the schema list is already refilled
			// for it.
			SelectDatabase(ExportWizard.Database ?? current?.Database);
			edFile.Text = ExportWizard.FullFileName ?? string.Empty;
			// Saves back the trimmed file name, and a null database when no schema matched.
			SaveState();
		}

		public override void SaveState()
		{
			ExportWizard.ConnectionSupport = (cbConnection.SelectedItem as ConnectionItem)?.ConnectionSupport;
			ExportWizard.Database = (string)cbDatabase.SelectedItem;
			ExportWizard.FullFileName = edFile.Text.Trim();
		}

		/// <summary>
		/// The wizard follows the user's choices (it checks them before the page is left).
		/// </summary>
		private void OnChanged()
		{
			if (!IsLoading)
			{
				// Skipped during a load, so that controls still being filled do not overwrite the
				// wizard's values.
				SaveState();
			}
			UpdateButtons();
		}

		/// <summary>
		/// The databases of the connection chosen, the connection's own chosen first.
		/// </summary>
		private void OnConnectionChanged()
		{
			// Returns early only while loading with no connection selected, leaving the schema
			// list untouched.
			if (IsLoading && cbConnection.SelectedItem == null)
			{
				return;
			}
			cbDatabase.Items.Clear();
			IDataConnectionSupport connectionSupport = (cbConnection.SelectedItem as ConnectionItem)?.ConnectionSupport;
			if (connectionSupport != null)
			{
				try
				{
					foreach (string database in viewModel.GetDatabases(connectionSupport))
					{
						cbDatabase.Items.Add(database);
					}
				}
				catch (DbException ex)
				{
					ServiceManager.Messages.ShowError(ExportWizard.Window, ex);
				}
				// During a load the schema is left for LoadStateInternal to choose; otherwise a
				// newly chosen connection preselects its own database.
				if (!IsLoading)
				{
					SelectDatabase(connectionSupport.Database);
				}
			}
			OnChanged();
		}

		private void SelectDatabase(string database)
		{
			cbDatabase.SelectedItem = cbDatabase.Items.Cast<string>().FirstOrDefault(d => string.Equals(d, database, StringComparison.OrdinalIgnoreCase));
		}

		private void BrowseFile()
		{
			// OverwritePrompt asks before an existing file is replaced; the chosen name only goes
			// into the text box.
			using (var dialog = new SaveFileDialog { Filter = SchemaToolsSR.SqlFileFilter, FileName = edFile.Text, OverwritePrompt = true })
			{
				if (dialog.ShowDialog(ExportWizard.Window) == DialogResult.OK)
				{
					edFile.Text = dialog.FileName;
				}
			}
		}

		private void OpenProject()
		{
			using (var dialog = new OpenFileDialog { Filter = ExportWizard.ProjectFilter })
			{
				if (dialog.ShowDialog(ExportWizard.Window) == DialogResult.OK)
				{
					// LoadProject changes the wizard's values, and LoadState(true) then reloads
					// the page from them; without it, the controls would show the old choices.
					ExportWizard.LoadProject(dialog.FileName);
					LoadState(true);
				}
			}
		}

		/// <summary>
		/// A connection by its name.
		/// </summary>
		private class ConnectionItem
		{
			public ConnectionItem(IDataConnectionSupport connectionSupport)
			{
				ConnectionSupport = connectionSupport;
			}

			public IDataConnectionSupport ConnectionSupport { get; }

			public override string ToString() => ConnectionSupport.DataConnectionModel.Name;
		}
	}
}
