/*
 * Hosts the compile manager's tool window and drives its view model. SetLink gives the view model
 * a manager for the link, shows the link's types and starts a search. The view model then fills
 * the grids through SetDataSources, SetColumnCaptions and the On* callbacks. Every toolbar button
 * and the Refresh command go through the view model, and the link together with IsBusy decides
 * whether they are enabled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.CompileManager.Oracle
{
	/// <summary>
	/// The compile manager's view: the object type filter and the commands (Refresh, Compile,
	/// Generate Script, Copy Script, Export to CSV) above the invalid objects (with their check
	/// boxes and results) and the valid ones. Setting a link searches its objects.
	/// </summary>
	internal class CompileManagerControl : ToolWindowControl
	{
		private readonly CompileManagerViewModel viewModel;
		private readonly CompileObjectTypesEdit typesEdit = new CompileObjectTypesEdit { Width = 300 };
		private readonly CheckBox checkAll = new CheckBox { Text = OracleCompileManagerSR.CheckAll, AutoSize = true };
		/// <summary>
		/// The invalid grid stays editable so that its check boxes work; SetColumns makes every
		/// other column read-only.
		/// </summary>
		private readonly DataGridView invalidGrid = CreateGrid(false);
		private readonly DataGridView validGrid = CreateGrid(true);
		private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
		private readonly List<Button> buttons = new List<Button>();
		/// <summary>
		/// Starts empty so that SetColumns works before any captions are given.
		/// </summary>
		private Dictionary<string, string> captions = new Dictionary<string, string>();
		private Action<object, CompileManagerLink> linkChanged;
		private IErrorProvider errorProvider;
		/// <summary>
		/// Null until SetLink; while it is null the commands are disabled and the popup stays
		/// closed.
		/// </summary>
		private CompileManagerLink link;

		public CompileManagerControl()
		{
			FlowLayoutPanel toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
			toolbar.Controls.Add(new Label { Text = OracleCompileManagerSR.ObjectTypes, AutoSize = true, Anchor = AnchorStyles.Left });
			toolbar.Controls.Add(typesEdit);
			AddButton(toolbar, OracleCompileManagerSR.Refresh, () => viewModel.Refresh());
			AddButton(toolbar, OracleCompileManagerSR.Compile, () => viewModel.Compile());
			AddButton(toolbar, OracleCompileManagerSR.OpenInEditor, () => viewModel.OpenInEditor());
			AddButton(toolbar, OracleCompileManagerSR.CopyToClipboard, () => viewModel.CopyToClipboard());
			AddButton(toolbar, OracleCompileManagerSR.Export, ExportToFile);
			toolbar.Controls.Add(checkAll);
			tabs.TabPages.Add(new TabPage(OracleCompileManagerSR.InvalidObjects) { Controls = { invalidGrid } });
			tabs.TabPages.Add(new TabPage(OracleCompileManagerSR.ValidObjects) { Controls = { validGrid } });
			// The tabs are added before the toolbar because docking is laid out from the last
			// added control: the toolbar takes the top first and the tabs fill what is left.
			Controls.Add(tabs);
			Controls.Add(toolbar);
			typesEdit.ObjectTypesChanged += (s, e) => OnObjectTypesChanged();
			checkAll.CheckedChanged += (s, e) => viewModel.CheckAllInvalid(checkAll.Checked);
			// Commits a check box click at once, so the bound table sees it without the user
			// leaving the cell.
			invalidGrid.CurrentCellDirtyStateChanged += (s, e) => invalidGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			// Columns are generated when the data binds, so they are set up again after each
			// binding.
			invalidGrid.DataBindingComplete += (s, e) => SetColumns(invalidGrid);
			validGrid.DataBindingComplete += (s, e) => SetColumns(validGrid);
			invalidGrid.ContextMenuStrip = CreatePopup(invalidGrid);
			validGrid.ContextMenuStrip = CreatePopup(validGrid);
			// Created last; the lambdas above read it only when they run, and UpdateButtons below
			// does not reach it while link is null.
			viewModel = new CompileManagerViewModel(this);
			UpdateButtons();
		}

		public override string ShortcutContext => "CompileManager";

		public CompileManagerViewModel GetViewModel()
		{
			return viewModel;
		}

		public void AddLinkChangedHandler(Action<object, CompileManagerLink> handler)
		{
			linkChanged += handler;
		}

		public void SetErrorProvider(IErrorProvider errorProvider)
		{
			this.errorProvider = errorProvider;
		}

		/// <summary>
		/// Lists the link's objects: a new manager for it, its types in the filter, then a search.
		/// </summary>
		public void SetLink(CompileManagerLink link)
		{
			// The link is stored first so that the filter handler, the popup and UpdateButtons see
			// it; the manager is made before the search that uses it.
			this.link = link;
			viewModel.CreateCompileManager(link, errorProvider);
			typesEdit.SelectedTypes = link.Types.ToArray();
			linkChanged?.Invoke(this, link);
			Search();
		}

		public void SetDataSources(DataTable invalidObjects, DataTable validObjects)
		{
			invalidGrid.DataSource = invalidObjects;
			validGrid.DataSource = validObjects;
		}

		public void SetColumnCaptions(Dictionary<string, string> captions)
		{
			this.captions = captions;
		}

		public void SelectInvalidObject(int index)
		{
			tabs.SelectedIndex = 0;
			invalidGrid.ClearSelection();
			// index must be a row of the invalid grid; the first tab is selected so the row can be
			// seen.
			invalidGrid.Rows[index].Selected = true;
			invalidGrid.FirstDisplayedScrollingRowIndex = index;
		}

		public void OnSearchFinished()
		{
			UpdateButtons();
		}

		public void OnCompileFinished()
		{
			UpdateButtons();
		}

		public void OnObjectCompiled(int index)
		{
			// Repaints the row so its new status and result show.
			invalidGrid.InvalidateRow(index);
		}

		public CommandStatus UpdateCommand(ICommand command, object arg)
		{
			// Only Refresh is answered; any other command is left Unhandled for other handlers.
			if (command.Name != "Refresh")
			{
				return CommandStatus.Unhandled;
			}
			// E.g. with no link, or while the view model is busy, Refresh is disabled.
			command.Enabled = link != null && !viewModel.IsBusy;
			return CommandStatus.Handled;
		}

		public CommandStatus InvokeCommand(ICommand command, object arg)
		{
			if (command.Name != "Refresh")
			{
				return CommandStatus.Unhandled;
			}
			Search();
			return CommandStatus.Handled;
		}

		/// <summary>
		/// The columns of the view model's tables, under its captions; its bookkeeping columns stay
		/// hidden and only the check boxes can be changed.
		/// </summary>
		private void SetColumns(DataGridView grid)
		{
			foreach (DataGridViewColumn column in grid.Columns)
			{
				// Exception and CompileObjectInstance carry data for the code rather than the
				// user; the popup reads CompileObjectInstance from the row.
				column.Visible = column.DataPropertyName != "Exception" && column.DataPropertyName != "CompileObjectInstance";
				column.ReadOnly = column.DataPropertyName != "Checked";
				if (captions.TryGetValue(column.DataPropertyName, out string caption))
				{
					column.HeaderText = caption;
				}
			}
		}

		/// <summary>
		/// A row's popup (the right button focuses the row): the commands that the explorer's popup
		/// offers for its object and CompileObjectCommandProvider lets through.
		/// </summary>
		private ContextMenuStrip CreatePopup(DataGridView grid)
		{
			var popup = new ContextMenuStrip();
			grid.CellMouseDown += (s, e) =>
			{
				// A right click moves the current row, since the popup works on CurrentRow; a
				// click on the row header (column -1) uses the first cell.
				if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
					grid.CurrentCell = grid.Rows[e.RowIndex].Cells[Math.Max(e.ColumnIndex, 0)];
			};
			popup.Opening += (s, e) =>
			{
				// Items are rebuilt at each opening for the current row.
				popup.Items.Clear();
				if (link != null && grid.CurrentRow?.DataBoundItem is DataRowView row)
				{
					var provider = new CompileObjectCommandProvider((CompileObject)row["CompileObjectInstance"], link.DataConnection);
					foreach (CommandInfo info in provider.GetPopupCommands(null, null) ?? new List<CommandInfo>())
					{
						ICommand command = info.Command;
						// The command's status is updated before Visible and Enabled are read.
						provider.UpdateCommand(command, null);
						if (command.Visible)
							popup.Items.Add(new ToolStripMenuItem(command.Text, null, (o, a) => provider.InvokeCommand(command, null)) { Enabled = command.Enabled });
					}
				}
				// Cancelling when no item was added keeps an empty menu from showing.
				e.Cancel = popup.Items.Count == 0;
			};
			return popup;
		}

		private static DataGridView CreateGrid(bool readOnly)
		{
			return new DataGridView { Dock = DockStyle.Fill, ReadOnly = readOnly, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
		}

		private void AddButton(FlowLayoutPanel toolbar, string text, Action action)
		{
			Button button = new Button { Text = text, AutoSize = true };
			// After the action, the buttons are disabled if the view model became busy, and an
			// Idle handler enables them again once it is done.
			button.Click += (s, e) =>
			{
				action();
				UpdateButtons();
				Application.Idle += UpdateButtonsWhenDone;
			};
			buttons.Add(button);
			toolbar.Controls.Add(button);
		}

		private void Search()
		{
			// Unchecking first also calls CheckAllInvalid(false) through CheckedChanged when the
			// box was checked.
			checkAll.Checked = false;
			viewModel.Refresh();
			UpdateButtons();
		}

		private void OnObjectTypesChanged()
		{
			if (link != null)
			{
				// The chosen types are written back to the link, so it keeps them for later
				// searches.
				link.Types = typesEdit.SelectedTypes.ToList();
				Search();
			}
		}

		private void ExportToFile()
		{
			try
			{
				// A canceled export (OperationCanceledException) ends quietly.
				viewModel.ExportToFile();
			}
			catch (OperationCanceledException)
			{
			}
		}

		/// <summary>
		/// The buttons and the filter come back once the task of a click has ended (refused, failed
		/// or done).
		/// </summary>
		private void UpdateButtonsWhenDone(object sender, EventArgs e)
		{
			// Runs on each idle pass and unsubscribes itself once the view model is no longer
			// busy, so it polls only while a task runs.
			if (!viewModel.IsBusy)
			{
				Application.Idle -= UpdateButtonsWhenDone;
				UpdateButtons();
			}
		}

		/// <summary>
		/// The commands work on a link, one at a time.
		/// </summary>
		private void UpdateButtons()
		{
			bool enabled = link != null && !viewModel.IsBusy;
			buttons.ForEach(b => b.Enabled = enabled);
			typesEdit.Enabled = enabled;
		}
	}
}
