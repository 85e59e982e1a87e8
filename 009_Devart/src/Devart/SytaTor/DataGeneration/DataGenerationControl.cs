/*
 * Builds the data generation document's view in code and passes every edit straight to the
 * DataGenerationDocument. The tree lists tables as roots with their columns as children, and each
 * node's Tag carries the DgTable or DgColumn. Selecting a node switches the right-hand side
 * between the rows panel and the generator panel. The generator panel lists the column's
 * generators, its options view and a preview. The filling flag marks changes made by code, so the
 * change handlers skip them and don't write those values back. Toolbar commands run through Run,
 * which reports failures and shows the wait cursor only for commands without dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The data generation document's view: the commands (Refresh, Properties, Populate, Generate
	/// Script, Save, Save As), the tables with their columns (the checked ones are filled), and for
	/// the table chosen its rows to generate, for the column chosen its generator, the generator's
	/// options and the first values it gives.
	/// </summary>
	public class DataGenerationControl : UserControl
	{
		/// <summary>
		/// The preview lists at most this many values.
		/// </summary>
		private const int PreviewCount = 10;

		private readonly DataGenerationDocument document;
		private readonly TreeView tvTables = new TreeView { Name = "tvTables", CheckBoxes = true, Dock = DockStyle.Fill, HideSelection = false };
		private readonly Panel pnTable = new Panel { Name = "pnTable", Dock = DockStyle.Fill, Visible = false };
		/// <summary>
		/// Capped at int.MaxValue because the value is cast to int when stored in the table.
		/// </summary>
		private readonly NumericUpDown edRowsToGenerate = new NumericUpDown { Name = "edRowsToGenerate", Maximum = int.MaxValue, Width = 120 };
		private readonly Panel pnColumn = new Panel { Name = "pnColumn", Dock = DockStyle.Fill, Visible = false };
		private readonly ComboBox cbGenerator = new ComboBox { Name = "cbGenerator", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
		private readonly Panel pnOptions = new Panel { Name = "pnOptions", Dock = DockStyle.Fill, AutoScroll = true };
		private readonly ListBox lbPreview = new ListBox { Name = "lbPreview", Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Name = "status", Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
		/// <summary>
		/// Set while the tree or the panels are filled from the document. AfterCheck, the rows box
		/// and the generator box then ignore their change events.
		/// </summary>
		private bool filling;

		public DataGenerationControl(DataGenerationDocument document)
		{
			this.document = document;

			var tools = new ToolStrip { Name = "tools", GripStyle = ToolStripGripStyle.Hidden };
			// Refresh and Generate Script run with the wait cursor. The commands that open dialogs
			// pass false so the cursor doesn't stay busy over them.
			tools.Items.Add(DataGeneratorSR.Refresh, null, (sender, e) => Run(RefreshTables));
			tools.Items.Add(DataGeneratorSR.Properties, null, (sender, e) => Run(EditProperties, false));
			tools.Items.Add(new ToolStripSeparator());
			tools.Items.Add(DataGeneratorSR.Populate, null, (sender, e) => Run(Populate, false));
			tools.Items.Add(DataGeneratorSR.GenerateScript, null, (sender, e) => Run(GenerateScript));
			tools.Items.Add(new ToolStripSeparator());
			// A document without a file name makes Save act like Save As, because Save(null) opens
			// the dialog.
			tools.Items.Add(DataGeneratorSR.Save, null, (sender, e) => Run(() => Save(document.FileName), false));
			tools.Items.Add(DataGeneratorSR.SaveAs, null, (sender, e) => Run(() => Save(null), false));

			var tableLayout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
			tableLayout.Controls.Add(new Label { Text = DataGeneratorSR.RowsToGenerate, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			tableLayout.Controls.Add(edRowsToGenerate, 1, 0);
			pnTable.Controls.Add(tableLayout);

			var generatorLayout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
			generatorLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			generatorLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			generatorLayout.Controls.Add(new Label { Text = DataGeneratorSR.Generator, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			generatorLayout.Controls.Add(cbGenerator, 1, 0);
			var previewBox = new GroupBox { Text = DataGeneratorSR.Preview, Dock = DockStyle.Bottom, Height = 180 };
			previewBox.Controls.Add(lbPreview);
			pnColumn.Controls.Add(pnOptions);
			pnColumn.Controls.Add(previewBox);
			// The last control added docks first. The generator row goes at the top, the preview
			// at the bottom, and the options fill the space between them.
			pnColumn.Controls.Add(generatorLayout);

			var split = new SplitContainer { Name = "split", Dock = DockStyle.Fill };
			split.Panel1.Controls.Add(tvTables);
			split.Panel2.Controls.Add(pnColumn);
			// Both panels fill Panel2, and ShowSelected makes at most one of them visible.
			split.Panel2.Controls.Add(pnTable);

			var statusStrip = new StatusStrip { Name = "statusStrip" };
			statusStrip.Items.Add(status);
			Controls.Add(split);
			Controls.Add(tools);
			// The split is added first so that it fills the space the toolbar and the status strip
			// leave.
			Controls.Add(statusStrip);

			tvTables.AfterCheck += (sender, e) => OnNodeChecked(e.Node);
			tvTables.AfterSelect += (sender, e) => ShowSelected();
			edRowsToGenerate.ValueChanged += (sender, e) =>
			{
				if (!filling && tvTables.SelectedNode?.Tag is DgTable table)
				{
					// The table's value changes only on the user's edits. ShowSelected setting the
					// box under filling is skipped.
					table.RowsToGenerate = (int)edRowsToGenerate.Value;
				}
			};
			cbGenerator.SelectedIndexChanged += (sender, e) => OnGeneratorChosen();
		}

		/// <summary>
		/// Shows the document's tables again.
		/// </summary>
		public void FillTables()
		{
			// Creating nodes with Checked set must not reach OnNodeChecked, which would write the
			// values back.
			filling = true;
			try
			{
				tvTables.BeginUpdate();
				tvTables.Nodes.Clear();
				foreach (DgTable table in document.Tables)
				{
					// Table nodes read "schema.name", and column nodes read "name (type)".
					var tableNode = new TreeNode(table.Schema + "." + table.Name) { Tag = table, Checked = table.Checked };
					foreach (DgColumn column in table.Columns)
					{
						tableNode.Nodes.Add(new TreeNode(column.Name + " (" + column.DataType.Name + ")") { Tag = column, Checked = column.Checked });
					}
					tvTables.Nodes.Add(tableNode);
				}
				tvTables.EndUpdate();
			}
			finally
			{
				filling = false;
			}
			status.Text = string.Format(DataGeneratorSR.TablesLoaded, document.Tables.Count);
			// Shows or hides the panels again for the current selection after the nodes are
			// rebuilt.
			ShowSelected();
		}

		private void RefreshTables()
		{
			document.LoadTables();
			FillTables();
		}

		private void EditProperties()
		{
			// With no settings yet, a null connection is passed. The tables are refilled only when
			// EditProperties returns true.
			if (document.EditProperties(document.Settings?.ConnectionSupport.DataConnection, document.Schemas))
			{
				FillTables();
			}
		}

		private void Populate()
		{
			// Nothing runs unless a table is checked and every option is valid. CheckTables has
			// already shown the reason.
			if (!CheckTables())
			{
				return;
			}
			DataPopulationWizardPresenter population = document.Populate();
			// A null result leaves the status text as it was.
			if (population != null)
			{
				// A script written is reported as Generate Script's, with its file; rows inserted as such.
				status.Text = population.Output == DataPopulationOutput.SaveToFile ? string.Format(DataGeneratorSR.ScriptSaved, population.RowCount, population.FileName)
					: population.Output == DataPopulationOutput.OpenInEditor ? string.Format(DataGeneratorSR.ScriptDone, population.RowCount)
					: string.Format(DataGeneratorSR.PopulationDone, population.RowCount, population.Tables.Count);
			}
		}

		private void GenerateScript()
		{
			if (!CheckTables())
			{
				return;
			}
			document.GenerateScript();
			// Counts the rows to generate of the checked tables only. For example, checked tables
			// with 100 and 250 rows give "Rows scripted: 350".
			status.Text = string.Format(DataGeneratorSR.ScriptDone, document.Tables.Where(t => t.Checked).Sum(t => t.RowsToGenerate));
		}

		/// <summary>
		/// Whether a table is checked, and every checked column's options are valid; else tells why
		/// not.
		/// </summary>
		private bool CheckTables()
		{
			if (!document.Tables.Any(t => t.Checked))
			{
				ServiceManager.Messages.ShowWarning(this, DataGeneratorSR.NoTablesChecked);
				return false;
			}
			// Only checked columns of checked tables that have options are validated. The first
			// column with errors stops the check.
			foreach (DgColumn column in document.Tables.Where(t => t.Checked).SelectMany(t => t.Columns).Where(c => c.Checked && c.Options != null))
			{
				List<ValidationResult> errors = ((Options.GeneratorOptions)column.Options).Validate();
				if (errors.Count > 0)
				{
					// The column is named as table.column without the schema, and all of its
					// messages are joined with spaces.
					ServiceManager.Messages.ShowWarning(this, string.Format(DataGeneratorSR.OptionsNotValid, column.Table.Name + "." + column.Name, string.Join(" ", errors.Select(r => r.Message))));
					return false;
				}
			}
			return true;
		}

		private void Save(string fileName)
		{
			if (fileName == null)
			{
				// The dialog offers the document's name and the dgen extension. Cancelling saves
				// nothing.
				using (var dialog = new SaveFileDialog { Filter = document.FileFilter, DefaultExt = "dgen", FileName = document.Name })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					fileName = dialog.FileName;
				}
			}
			document.Save(fileName);
		}

		private void OnNodeChecked(TreeNode node)
		{
			if (filling)
			{
				return;
			}
			if (node.Tag is DgTable table)
			{
				// Checking a table changes only that table, not its columns.
				table.Checked = node.Checked;
			}
			else if (node.Tag is DgColumn column)
			{
				// A column without options can't be checked. The check is undone under filling so
				// that undoing it doesn't call this method again.
				if (node.Checked && column.Options == null)
				{
					// A column no generator fills stays unchecked.
					filling = true;
					node.Checked = false;
					filling = false;
					return;
				}
				column.Checked = node.Checked;
			}
		}

		private void ShowSelected()
		{
			filling = true;
			try
			{
				pnTable.Visible = tvTables.SelectedNode?.Tag is DgTable;
				pnColumn.Visible = tvTables.SelectedNode?.Tag is DgColumn;
				if (tvTables.SelectedNode?.Tag is DgTable table)
				{
					edRowsToGenerate.Value = table.RowsToGenerate;
				}
				else if (tvTables.SelectedNode?.Tag is DgColumn column)
				{
					// The generator list is rebuilt for each selected column from the generators
					// that the registrator offers for it.
					cbGenerator.Items.Clear();
					foreach (GeneratorInfo info in document.Registrator.GetGenerators(column))
					{
						cbGenerator.Items.Add(new GeneratorItem(info));
					}
					// Selects the generator whose Guid matches the column's, or nothing when none
					// matches. Because filling is set, this doesn't count as choosing a generator.
					cbGenerator.SelectedItem = cbGenerator.Items.Cast<GeneratorItem>().FirstOrDefault(i => i.Info.Guid == column.GeneratorGuid);
					ShowOptions(column);
				}
			}
			finally
			{
				filling = false;
			}
		}

		private void OnGeneratorChosen()
		{
			// Ignores changes made while filling, and selections that aren't a column with a
			// chosen generator.
			if (filling || !(tvTables.SelectedNode?.Tag is DgColumn column) || !(cbGenerator.SelectedItem is GeneratorItem item))
			{
				return;
			}
			Run(() =>
			{
				// The document sets the generator first, so ShowOptions then reads the column's
				// new options.
				document.SetGenerator(column, item.Info.Guid);
				ShowOptions(column);
			});
		}

		/// <summary>
		/// The view of the column's generator options (the generator's own, else the common one), and
		/// the first values.
		/// </summary>
		private void ShowOptions(DgColumn column)
		{
			// Copied to a list before the loop because disposing a control removes it from
			// pnOptions.Controls.
			foreach (Control control in pnOptions.Controls.Cast<Control>().ToList())
			{
				control.Dispose();
			}
			// Guid.Empty means the column has no generator, so no info is looked up.
			GeneratorInfo info = column.GeneratorGuid == Guid.Empty ? null : document.Registrator.GetGeneratorInfo(column.GeneratorGuid);
			if (info != null && column.Options != null)
			{
				// The generator's own view model and view types are used when it names them,
				// otherwise the common ones. The view model is built from the column's options.
				var viewModel = (GeneratorOptionsViewModel)Activator.CreateInstance(info.ViewModelType ?? typeof(GeneratorOptionsViewModel), column.Options);
				var view = (GeneratorOptionsView)Activator.CreateInstance(info.ViewType ?? typeof(GeneratorOptionsView));
				view.Dock = DockStyle.Fill;
				view.Bind(viewModel);
				// Any change in the options view refreshes the preview.
				view.OptionsChanged += (sender, e) => ShowPreview(column);
				pnOptions.Controls.Add(view);
			}
			else
			{
				pnOptions.Controls.Add(new Label { Text = DataGeneratorSR.ColumnNotSupported, Dock = DockStyle.Top, AutoSize = true });
			}
			// The preview is refreshed even for an unsupported column, and any failure it raises
			// appears in the list.
			ShowPreview(column);
		}

		private void ShowPreview(DgColumn column)
		{
			lbPreview.Items.Clear();
			try
			{
				foreach (object value in document.Preview(column, PreviewCount))
				{
					// Null and DBNull show as "(null)". Other values are formatted with the
					// current culture.
					lbPreview.Items.Add(value == null || value is DBNull ? "(null)" : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture));
				}
			}
			catch (Exception ex)
			{
				// A failing generator shows its message as the only preview line instead of an
				// error box.
				lbPreview.Items.Add(ex.Message);
			}
		}

		/// <summary>
		/// Runs a command, its failure shown to the user; with the wait cursor unless it asks the user.
		/// </summary>
		private void Run(Action action, bool wait = true)
		{
			if (wait)
			{
				// With wait set, the wait cursor starts before the action, and the finally block
				// always stops it, even when the action throws.
				ServiceManager.Wait.Start();
			}
			try
			{
				action();
			}
			catch (Exception ex)
			{
				// Failures are shown to the user and never leave Run.
				ServiceManager.Messages.ShowError(this, ex);
			}
			finally
			{
				if (wait)
				{
					ServiceManager.Wait.Stop();
				}
			}
		}

		/// <summary>
		/// Wraps a GeneratorInfo so that the combo box shows its Name through ToString while
		/// keeping the info for its Guid.
		/// </summary>
		private class GeneratorItem
		{
			public GeneratorItem(GeneratorInfo info)
			{
				Info = info;
			}

			public GeneratorInfo Info { get; }

			public override string ToString() => Info.Name;
		}
	}
}
