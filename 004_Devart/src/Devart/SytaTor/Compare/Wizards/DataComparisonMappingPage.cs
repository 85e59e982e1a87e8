/*
 * Lists the tables and views that a data comparison pairs up, and lets the user include or leave
 * out each pair. On load it describes the objects again through a wait dialog when needed, then
 * rebuilds the grid from the controller's mapped objects. The objects list and the grid rows share
 * indexes, which the check box handler and the Columns... button both rely on. A check box click
 * writes Include straight to the comparison object, and Columns... opens the column mapping form
 * for the current row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Compare;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison's objects: the tables and views found on both sides (described again
	/// when the sides, the mapping or the options changed), each with a check box that takes it in
	/// or leaves it out, its key columns, and Columns... to see how its columns map.
	/// </summary>
	public class DataComparisonMappingPage : WizardPage
	{
		private readonly DataGridView grid = new DataGridView
		{
			Name = "gridObjects",
			Dock = DockStyle.Fill,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			AllowUserToResizeRows = false,
			RowHeadersVisible = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
			BackgroundColor = SystemColors.Window
		};
		private readonly Label lbNoObjects = new Label { Name = "lbNoObjects", Dock = DockStyle.Top, AutoSize = false, Height = 40, Visible = false };
		private readonly Button btColumns = new Button { Name = "btColumns", AutoSize = true };
		private readonly DataComparisonMappingPageController controller;
		/// <summary>
		/// Row i of the grid shows objects[i]; both are replaced together in LoadStateInternal.
		/// </summary>
		private IList<DataComparisonObject> objects = new List<DataComparisonObject>();

		public DataComparisonMappingPage(IWizard wizard)
			: base(wizard)
		{
			controller = ComparisonWizard.Container.Resolve<DataComparisonMappingPageController>();
			// The check box is the only column that can be edited; the others are read-only.
			grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Include", HeaderText = string.Empty, FillWeight = 10 });
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Source", HeaderText = CompareSR.DataComparisonMappingPage_Source, ReadOnly = true });
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Target", HeaderText = CompareSR.DataComparisonMappingPage_Target, ReadOnly = true });
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Key", HeaderText = CompareSR.DataComparisonMappingPage_KeyColumns, ReadOnly = true });
			grid.CellContentClick += OnCellContentClick;
			btColumns.Text = CompareSR.DataComparisonMappingPage_btColumns_Text;
			btColumns.Click += (s, e) => ShowColumns();
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(btColumns);
			Controls.Add(grid);
			Controls.Add(lbNoObjects);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Shown when no object was found on both sides.
		/// </summary>
		protected virtual string ObjectsNotFoundLabelText => CompareSR.DataComparisonMappingPage_NoObjects;

		protected virtual string ManualMapLabelText => string.Empty;

		private DataComparisonWizard ComparisonWizard => (DataComparisonWizard)Wizard;

		protected override void LoadStateInternal(bool reload)
		{
			DataComparisonWizardController wizardController = ComparisonWizard.Controller;
			DataComparison comparison = wizardController.DataComparison;
			// Objects are described again when there is no result yet, when DescribeObjects is
			// flagged, when the mapping changed, or when the last result held no objects.
			if (comparison.Result == null || (wizardController.CompareOperations & CompareOperationType.DescribeObjects) != 0
				|| wizardController.IsMappingChanged || comparison.Result.ComparisonObjects.Count == 0)
			{
				Exception error = null;
				// The exception is caught inside the waiting action and shown after the wait
				// dialog closes, owned by the wizard's form.
				WaitExecutor.Run(CompareSR.DataComparisonMappingPage_Caption, CompareSR.DataComparisonMappingPage_Describing, FindForm().Location, () =>
				{
					try
					{
						comparison.DescribeObjects();
					}
					catch (Exception exception)
					{
						error = exception;
					}
				});
				if (error != null)
				{
					ServiceManager.Messages.ShowError(FindForm(), error);
				}
				// The flags are updated even when describing failed, so DescribeObjects is cleared
				// and DataCompare is set either way.
				wizardController.CompareOperations &= ~CompareOperationType.DescribeObjects;
				wizardController.CompareOperations |= CompareOperationType.DataCompare;
			}
			// The grid is rebuilt from scratch on each load; Include values shown come from the
			// objects themselves.
			objects = controller.GetMappedObjects(comparison);
			grid.Rows.Clear();
			foreach (DataComparisonObject comparisonObject in objects)
			{
				grid.Rows.Add(comparisonObject.Include, controller.GetObjectName(comparisonObject.Source), controller.GetObjectName(comparisonObject.Target),
					string.Join(", ", comparisonObject.KeyColumns));
			}
			// Both texts are joined on two lines; the label shows only when there are no objects.
			lbNoObjects.Text = ObjectsNotFoundLabelText + Environment.NewLine + ManualMapLabelText;
			lbNoObjects.Visible = objects.Count == 0;
			// With no objects the button is off, so ShowColumns never indexes an empty list.
			btColumns.Enabled = objects.Count > 0;
		}

		/// <summary>
		/// A check box takes the click at once (the grid keeps its value as being edited until the
		/// cell is left).
		/// </summary>
		private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the header row (index -1), on other columns, or while the page loads are
			// ignored.
			if (e.RowIndex < 0 || e.ColumnIndex != 0 || IsLoading)
			{
				return;
			}
			// EditedFormattedValue holds the pending value before the edit is committed; anything
			// that is not a bool counts as false.
			objects[e.RowIndex].Include = grid.Rows[e.RowIndex].Cells[0].EditedFormattedValue is bool include && include;
		}

		private void ShowColumns()
		{
			if (grid.CurrentRow == null)
			{
				return;
			}
			// The current row's index is the object's index in objects.
			DataComparisonObject comparisonObject = objects[grid.CurrentRow.Index];
			// The form is resolved from the container and disposed when its dialog closes.
			using (var form = ComparisonWizard.Container.Resolve<DataComparisonCustomColumnMappingForm>())
			{
				form.Initialize(comparisonObject);
				form.ShowDialog(this);
			}
		}
	}
}
