/*
 * Lets the user pick the connection, schema, script file and encoding for ExecuteScriptWizard, and
 * keeps the wizard in step with the controls. LoadStateInternal copies the wizard's values into
 * the controls and then writes them back with SaveState. After that, every control event goes
 * through OnChanged, which saves to the wizard unless IsLoading is set and refreshes the buttons.
 * A connection change first refills the schema list from the view model, so a schema can only be
 * chosen from what that connection returns.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.SchemaTools.Wizards.ViewModels;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The script's connection (one of the user's of the provider), its database, the script file
	/// and its encoding.
	/// </summary>
	internal class ExecuteScriptPage : WizardPage
	{
		private readonly ComboBox cbConnection = new ComboBox { Name = "cbConnection", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly ComboBox cbDatabase = new ComboBox { Name = "cbDatabase", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox edFile = new TextBox { Name = "edFile", Dock = DockStyle.Fill };
		private readonly Button btBrowse = new Button { Name = "btBrowse", Text = "...", AutoSize = true };
		private readonly ComboBox cbEncoding = new ComboBox { Name = "cbEncoding", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Button btSaveCommandLine = new Button { Name = "btSaveCommandLine", Text = SchemaToolsSR.SaveCommandLine, AutoSize = true };
		private readonly ExecuteScriptConnectionViewModelBase viewModel;

		public ExecuteScriptPage(IWizard wizard)
			: base(wizard)
		{
			viewModel = ScriptWizard.Container.Resolve<ExecuteScriptConnectionViewModelBase>(ScriptWizard.Container);
			// Three columns: labels size to their content, inputs take the remaining width, and
			// the third column holds the browse button. Every input except the file box spans both
			// right-hand columns.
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
			layout.Controls.Add(new Label { Text = SchemaToolsSR.InputFileLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
			layout.Controls.Add(edFile, 1, 2);
			layout.Controls.Add(btBrowse, 2, 2);
			layout.Controls.Add(new Label { Text = SchemaToolsSR.EncodingLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
			layout.Controls.Add(cbEncoding, 1, 3);
			layout.SetColumnSpan(cbEncoding, 2);
			layout.Controls.Add(btSaveCommandLine, 1, 4);
			Controls.Add(layout);
			// Lists every encoding the runtime reports, sorted by display name.
			foreach (EncodingInfo encoding in Encoding.GetEncodings().OrderBy(e => e.DisplayName))
			{
				cbEncoding.Items.Add(new EncodingItem(encoding.GetEncoding()));
			}
			cbConnection.SelectedIndexChanged += (sender, e) => OnConnectionChanged();
			cbDatabase.SelectedIndexChanged += (sender, e) => OnChanged();
			edFile.TextChanged += (sender, e) => OnChanged();
			cbEncoding.SelectedIndexChanged += (sender, e) => OnChanged();
			btBrowse.Click += (sender, e) => BrowseFile();
			btSaveCommandLine.Click += (sender, e) => ScriptWizard.SaveAsCommandLine();
		}

		private ExecuteScriptWizard ScriptWizard => (ExecuteScriptWizard)Wizard;

		/// <summary>
		/// Only a connection and a non-blank file are required; the schema and encoding may stay
		/// empty.
		/// </summary>
		protected override bool CanContinue => cbConnection.SelectedItem != null && edFile.Text.Trim().Length > 0;

		protected override void LoadStateInternal(bool reload)
		{
			cbConnection.Items.Clear();
			foreach (IDataConnection connection in viewModel.Connections)
			{
				cbConnection.Items.Add(new ConnectionItem(connection.ConnectionSupport));
			}
			IDataConnectionSupport current = ScriptWizard.ConnectionSupport;
			// The != compares references, so the wizard's connection is appended when it is not
			// the same object as any listed one, and can still be selected.
			if (current != null && cbConnection.Items.Cast<ConnectionItem>().All(i => i.ConnectionSupport != current))
			{
				cbConnection.Items.Add(new ConnectionItem(current));
			}
			// Selecting a connection fires OnConnectionChanged, which refills cbDatabase, so this
			// must come before the schema is picked from that list. A null current selects
			// nothing.
			cbConnection.SelectedItem = cbConnection.Items.Cast<ConnectionItem>().FirstOrDefault(i => i.ConnectionSupport == current);
			// The wizard's database is preferred, otherwise the connection's own, matched ignoring
			// case; no match leaves the schema unselected.
			cbDatabase.SelectedItem = cbDatabase.Items.Cast<string>().FirstOrDefault(d => string.Equals(d, ScriptWizard.Database ?? current?.Database, StringComparison.OrdinalIgnoreCase));
			edFile.Text = ScriptWizard.InputFile ?? string.Empty;
			// Matched by code page, so UTF-8 with or without a byte order mark selects the same
			// item.
			cbEncoding.SelectedItem = cbEncoding.Items.Cast<EncodingItem>().FirstOrDefault(i => i.Encoding.CodePage == ScriptWizard.Encoding.CodePage);
			// Writes back what the controls now hold, for example the trimmed file name and a null
			// database when nothing matched.
			SaveState();
		}

		public override void SaveState()
		{
			ScriptWizard.ConnectionSupport = ((ConnectionItem)cbConnection.SelectedItem)?.ConnectionSupport;
			ScriptWizard.Database = (string)cbDatabase.SelectedItem;
			ScriptWizard.InputFile = edFile.Text.Trim();
			// If no encoding is selected, UTF-8 is used.
			ScriptWizard.Encoding = ((EncodingItem)cbEncoding.SelectedItem)?.Encoding ?? Encoding.UTF8;
		}

		/// <summary>
		/// The wizard follows the user's choices (it checks them before the page is left).
		/// </summary>
		private void OnChanged()
		{
			// While IsLoading is set, events come from the load itself; saving then would write
			// half-filled controls into the wizard.
			if (!IsLoading)
			{
				SaveState();
			}
			// Runs in every case so that CanContinue is evaluated again.
			UpdateButtons();
		}

		private void OnConnectionChanged()
		{
			// On a DbException the error is shown and the schema list keeps whatever was added;
			// the page stays usable because a schema is optional.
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
					ServiceManager.Messages.ShowError(ScriptWizard.Window, ex);
				}
				// Preselects the connection's own database; during a load, LoadStateInternal may
				// replace it with the wizard's.
				cbDatabase.SelectedItem = cbDatabase.Items.Cast<string>().FirstOrDefault(d => string.Equals(d, connectionSupport.Database, StringComparison.OrdinalIgnoreCase));
			}
			OnChanged();
		}

		private void BrowseFile()
		{
			// The dialog starts from the current text; by default it accepts only files that
			// exist.
			using (var dialog = new OpenFileDialog { Filter = SchemaToolsSR.SqlFileFilter, FileName = edFile.Text })
			{
				if (dialog.ShowDialog(ScriptWizard.Window) == DialogResult.OK)
				{
					edFile.Text = dialog.FileName;
				}
			}
		}

		/// <summary>
		/// The ComboBox displays ToString, so connections appear by their model name; items are
		/// matched by reference to ConnectionSupport.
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

		/// <summary>
		/// Shown by EncodingName; the encoding itself is matched by code page.
		/// </summary>
		private class EncodingItem
		{
			public EncodingItem(Encoding encoding)
			{
				Encoding = encoding;
			}

			public Encoding Encoding { get; }

			public override string ToString() => Encoding.EncodingName;
		}
	}
}
