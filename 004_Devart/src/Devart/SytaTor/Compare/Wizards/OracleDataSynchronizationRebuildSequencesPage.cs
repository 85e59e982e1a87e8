/*
 * Shows the sequence pairs of an Oracle data synchronization wizard in a checkable grid, one row
 * per pair, so the user can set each pair's Include flag. When the page loads its state, it takes
 * the pair list from the wizard's synchronization provider and rebuilds a DataTable that is bound
 * to the grid. The include cell stores the pair object itself rather than a bool. A custom
 * repository item turns that object into a check state through Include, and a custom check editor
 * writes the user's choice straight back onto the object. The constructor builds the table before
 * InitializeComponent, and InitializeGrid runs last because it configures grid columns generated
 * from that table.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DevExpress.XtraEditors.Drawing;

using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.Shell.Controls;
using Devart.Shell.Common.Utils;

using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

namespace Devart.SytaTor.Compare.Wizards 
{
	public class OracleDataSynchronizationRebuildSequencesPage : WizardPage
	{
		/// <summary>
		/// DataTable column names; after PopulateColumns the grid columns carry the same field
		/// names, so these constants index both the table and the view.
		/// </summary>
		public const string ColumnInclude = "columnInclude";
		public const string ColumnSequencesOwner = "columnSequencesOwner";
		public const string ColumnSequencesName = "columnSequencesName";
		public const string ColumnTableName = "columnTableName";
		public const string ColumnTableOwner = "columnTableOwner";

		/// <summary>
		/// Created in InitializeComponent and attached to the include column at the end of
		/// InitializeGrid.
		/// </summary>
		private RebuildSequencesRepositoryItemIncludeEdit includeEdit;

		protected CustomGridControl gridControl;
		protected CheckColumnGridView gridView;
		protected DataTable dataTable;
		
		protected int filteredObjectTextWidth;

		protected IWizard parentWizard;

		#region Overrides
        /// <summary>
        /// Hard cast, so hosting this page in any other wizard type throws InvalidCastException
        /// here.
        /// </summary>
        private OracleDataSynchronizationWizard Wizard()
        {
             return (OracleDataSynchronizationWizard) base.Wizard;
        }
		protected override void LoadStateInternal(bool reload)
		{
			List<SequencesSynchronizationObject> sequencePairs = (Wizard().DatabaseSynchronization as ISequencesSynchronizationProvider).SequencesSynchronizationObjects;
			// A null list leaves the rows already shown untouched instead of clearing the grid.
			if (sequencePairs != null)
			{
				FillGrid(sequencePairs);
			}
		}
				
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The order matters: components is only created inside InitializeComponent, so adding
		/// gridView to it must follow that call, and InitializeGrid needs both the table and the
		/// grid controls to exist.
		/// </summary>
		public OracleDataSynchronizationRebuildSequencesPage(IWizard wizard) : base(wizard)
		{
			parentWizard = wizard;

			dataTable = new DataTable();
			dataTable.Locale = CultureInfo.InvariantCulture;
			dataTable.TableName = "sequences";
			// Typed as object because each cell holds the SequencesSynchronizationObject, from
			// which the include editor derives its check state.
			dataTable.Columns.Add(ColumnInclude, typeof(object));
			dataTable.Columns.Add(ColumnSequencesOwner, typeof(string));
			dataTable.Columns.Add(ColumnSequencesName, typeof(string));
			dataTable.Columns.Add(ColumnTableName, typeof(string));
			dataTable.Columns.Add(ColumnTableOwner, typeof(string));

			dataTable.Columns[ColumnSequencesOwner].Caption = CompareSR.DatabaseSynchronizationRebuildSequencesPage_ColumnSequencesOwner;
			dataTable.Columns[ColumnSequencesName].Caption  = CompareSR.DatabaseSynchronizationRebuildSequencesPage_ColumnSequencesName;
			dataTable.Columns[ColumnTableName].Caption      = CompareSR.DatabaseSynchronizationRebuildSequencesPage_ColumnTableName;
			dataTable.Columns[ColumnTableOwner].Caption     = CompareSR.DatabaseSynchronizationRebuildSequencesPage_ColumnTableOwner;
					
			InitializeComponent();
			InitializeStrings();
			components.Add(gridView);
			InitializeGrid();
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Fill grid with sequence pairs.
		/// </summary>
		/// <param name="sequencePairs">Sequence pairs to show.</param>
		public void FillGrid(List<SequencesSynchronizationObject> sequencePairs)
		{
			gridControl.Focus();
			// Unbinding first keeps the grid from reacting to each cleared and added row; the
			// finally block rebinds even if adding a row throws.
			gridControl.DataSource = null;
			
			dataTable.BeginLoadData();
			
			try
			{
				dataTable.Rows.Clear();
				if (sequencePairs != null)
				{
					for (int i = 0; i < sequencePairs.Count; i++)
					{
						AddGridItem(sequencePairs[i], false);
					}
				}
			}
			finally
			{
				dataTable.EndLoadData();
				gridControl.DataSource = dataTable;
			}
			// Marks every loaded row Unchanged, so the table holds no pending edits after a
			// reload.
			dataTable.AcceptChanges();

			// Column 0 is the include column because it was added to the table first.
			gridView.AddCheckColumn(gridView.Columns[0]);
		}

		public void UpdateTableFocus()
		{
			gridView.Focus();
		}

		/// <summary>
		/// All four text cells come from SourceSequence; the include cell gets the whole pair
		/// object so check changes reach it directly.
		/// </summary>
		protected void FillNewRow(DataRow newRow, SequencesSynchronizationObject sequencePairObject)
		{
			newRow[ColumnInclude] = sequencePairObject;
			newRow[ColumnSequencesName] = sequencePairObject.SourceSequence.Name;
			newRow[ColumnSequencesOwner] = sequencePairObject.SourceSequence.Owner;
			newRow[ColumnTableName] = sequencePairObject.SourceSequence.TableName;
			newRow[ColumnTableOwner] = sequencePairObject.SourceSequence.TableOwner;
		}

		/// <summary>
		/// With navigate set, the new row is scrolled into view and becomes the only selected and
		/// focused row.
		/// </summary>
		public void AddGridItem(SequencesSynchronizationObject sequencePairObject, bool navigate)
		{
			DataRow newRow = dataTable.NewRow();

			FillNewRow(newRow, sequencePairObject);
			
			dataTable.Rows.Add(newRow);
			
			if (navigate)
			{
				// The last data index is mapped to a row handle because sorting can put the new
				// row anywhere in the view; for example, with 3 rows, index 2 goes through
				// GetRowHandle.
				int newRowIndex = gridView.GetRowHandle(dataTable.Rows.Count - 1);
				gridView.MakeRowVisible(newRowIndex, false);

				if (gridView.SelectedRowsCount > 0)
				{
					foreach (int rowHandle in gridView.GetSelectedRows())
					{
						gridView.UnselectRow(rowHandle);
					}
				}

				gridView.SelectRow(newRowIndex);
				gridView.FocusedRowHandle = newRowIndex;
			}
		}

		/// <summary>
		/// Sets scaled widths, then makes the four text columns read-only, unfilterable and sorted
		/// ascending, with the include column fixed narrow and captionless.
		/// </summary>
		protected void InitializeGrid()
		{
			gridControl.DataSource = dataTable;
			gridView.PopulateColumns(dataTable);

			gridView.Columns[ColumnInclude].Width = WinUtils.Scale(20);
			gridView.Columns[ColumnSequencesOwner].Width = WinUtils.Scale(60);
			gridView.Columns[ColumnSequencesName].Width = WinUtils.Scale(60);
			gridView.Columns[ColumnTableName].Width = WinUtils.Scale(60);
			gridView.Columns[ColumnTableOwner].Width = WinUtils.Scale(60);

			gridView.Columns[ColumnInclude].OptionsColumn.AllowSize = false;
			gridView.Columns[ColumnInclude].OptionsColumn.FixedWidth = true;
			gridView.Columns[ColumnInclude].OptionsFilter.AllowFilter = false;
			gridView.Columns[ColumnInclude].OptionsColumn.ShowCaption = false;
			// The tooltip joins the include/exclude-all text with the lower-cased glossary word
			// for objects.
			gridView.Columns[ColumnInclude].ToolTip = CompareSR.ExcludeIncludeAll + GlossaryRes.Objects.ToLower();

			gridView.Columns[ColumnSequencesOwner].SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
			gridView.Columns[ColumnSequencesOwner].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			gridView.Columns[ColumnSequencesOwner].OptionsColumn.AllowEdit = false;
			gridView.Columns[ColumnSequencesOwner].OptionsColumn.AllowFocus = true;
			gridView.Columns[ColumnSequencesOwner].OptionsColumn.ReadOnly = true;
			gridView.Columns[ColumnSequencesOwner].OptionsFilter.AllowFilter = false;
			gridView.Columns[ColumnSequencesOwner].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			
			gridView.Columns[ColumnSequencesName].SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
			gridView.Columns[ColumnSequencesName].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			gridView.Columns[ColumnSequencesName].OptionsColumn.AllowEdit = false;
			gridView.Columns[ColumnSequencesName].OptionsColumn.AllowFocus = true;
			gridView.Columns[ColumnSequencesName].OptionsColumn.ReadOnly = true;
			gridView.Columns[ColumnSequencesName].OptionsFilter.AllowFilter = false;
			gridView.Columns[ColumnSequencesName].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			
			gridView.Columns[ColumnTableName].SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
			gridView.Columns[ColumnTableName].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			gridView.Columns[ColumnTableName].OptionsColumn.AllowEdit = false;
			gridView.Columns[ColumnTableName].OptionsColumn.AllowFocus = true;
			gridView.Columns[ColumnTableName].OptionsColumn.ReadOnly = true;
			gridView.Columns[ColumnTableName].OptionsFilter.AllowFilter = false;
			gridView.Columns[ColumnTableName].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			
			gridView.Columns[ColumnTableOwner].SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
			gridView.Columns[ColumnTableOwner].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			gridView.Columns[ColumnTableOwner].OptionsColumn.AllowEdit = false;
			gridView.Columns[ColumnTableOwner].OptionsColumn.AllowFocus = true;
			gridView.Columns[ColumnTableOwner].OptionsColumn.ReadOnly = true;
			gridView.Columns[ColumnTableOwner].OptionsFilter.AllowFilter = false;
			gridView.Columns[ColumnTableOwner].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			
			dataTable.AcceptChanges();

			// Grid captions are copied from the DataTable captions set in the constructor, for
			// visible columns only.
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView.Columns)
			{
				if (column.Visible)
					column.Caption = dataTable.Columns[column.FieldName].Caption;
			}

			gridView.Columns[ColumnInclude].ColumnEdit = includeEdit;
		}

		#endregion
		#region Overrides
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			ResetTopRow();
		}

		/// <summary>
		/// Setting TopRowIndex to -1 and then back to its old value makes the view re-apply its
		/// scroll position after a resize.
		/// </summary>
		private void ResetTopRow()
		{
			// Guards calls made before InitializeComponent has created the grid.
			if (gridControl != null)
			{
				int topRow = gridView.TopRowIndex;
				gridView.TopRowIndex = -1;
				gridView.TopRowIndex = topRow;
			}
		}

		#endregion
		#region Initializing

		/// <summary>
		/// Places the grid inside a bordered panel in the middle row of a three-row layout,
		/// spanning both columns under a 3-pixel top row.
		/// </summary>
		protected virtual void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gridView = new Devart.Shell.Controls.CheckColumnGridView();
			this.gridControl = new Devart.Shell.Controls.CustomGridControl();
			this.tlpLayout = new System.Windows.Forms.TableLayoutPanel();
			this.gridBorder = new Devart.Shell.Controls.BorderControl();
			this.includeEdit = new RebuildSequencesRepositoryItemIncludeEdit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			this.tlpLayout.SuspendLayout();
			this.gridBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// includeEdit
			// 
			this.includeEdit.Name = "repositoryItemInclude";
			this.includeEdit.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-2);
			// 
			// gridView
			// 
			this.gridView.AllowEditorNullInput = false;
			this.gridView.AllowReorderingDuringCustomization = false;
			this.gridView.AlwaysShowHint = true;
			this.gridView.BestFitMaxColumnsCount = ((ushort)(0));
			this.gridView.CustomizationHelpKeyword = "Devart.Shell.VisibleColumns";
			this.gridView.DoubleClickSupressesClick = false;
			this.gridView.GridControl = this.gridControl;
			this.gridView.KeepSelection = false;
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
			this.gridView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowGroup = false;
			this.gridView.OptionsFind.AllowFindPanel = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView.OptionsSelection.MultiSelect = true;
			this.gridView.OptionsView.RowAutoHeight = true;
			this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.RowHeight = 20;
			this.gridView.SimulateMultiCheck = true;
			this.gridView.UseGdiPlusPainter = false;
			// 
			// gridControl
			// 
			this.gridControl.CurrentPageOffset = 0;
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.EditImmediatelly = false;
			this.gridControl.Location = new System.Drawing.Point(1, 1);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Margin = new System.Windows.Forms.Padding(0);
			this.gridControl.Name = "gridControl";
			this.gridControl.PopupMenu = null;
			this.gridControl.Size = new System.Drawing.Size(560, 341);
			this.gridControl.TabIndex = 0;
			this.gridControl.UseDisabledStatePainter = false;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// tlpLayout
			// 
			this.tlpLayout.ColumnCount = 2;
			this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLayout.Controls.Add(this.gridBorder, 0, 1);
			this.tlpLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpLayout.Location = new System.Drawing.Point(0, 29);
			this.tlpLayout.Name = "tlpLayout";
			this.tlpLayout.RowCount = 3;
			this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLayout.Size = new System.Drawing.Size(561, 382);
			this.tlpLayout.TabIndex = 1;
			// 
			// gridBorder
			// 
			this.tlpLayout.SetColumnSpan(this.gridBorder, 2);
			this.gridBorder.Controls.Add(this.gridControl);
			this.gridBorder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridBorder.Location = new System.Drawing.Point(0, 3);
			this.gridBorder.Margin = new System.Windows.Forms.Padding(0);
			this.gridBorder.Name = "gridBorder";
			this.gridBorder.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this.gridBorder.Size = new System.Drawing.Size(561, 343);
			this.gridBorder.TabIndex = 3;
			// 
			// DatabaseComparisonMappingPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpLayout);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DatabaseComparisonMappingPage";
			this.Size = new System.Drawing.Size(561, 411);
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			this.tlpLayout.ResumeLayout(false);
			this.tlpLayout.PerformLayout();
			this.gridBorder.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Empty hook that subclasses can override; the constructor calls it after the controls
		/// exist.
		/// </summary>
		protected virtual void InitializeStrings()
		{
		}

		#endregion
		#region Private designer controls

		private System.Windows.Forms.TableLayoutPanel tlpLayout;

		private IContainer components;

		private BorderControl gridBorder;

		#endregion
    }

	#region DatabaseSynchronizationRebuildSequencesPageRepository

	/// <summary>
	/// Check editor for the include column: when a cell value is a sequence pair, its check state
	/// reflects the pair's Include flag.
	/// </summary>
	public class RebuildSequencesRepositoryItemIncludeEdit : DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit
	{
        /// <summary>
        /// Registers IncludeCheckEdit as the editor for this repository item; both EditorClassInfo
        /// overrides return this instance, so grid cells are edited with IncludeCheckEdit.
        /// </summary>
        public static readonly DevExpress.XtraEditors.Registrator.EditorClassInfo Info =
            new DevExpress.XtraEditors.Registrator.EditorClassInfo("RebuildSequencesRepositoryItemIncludeEdit",
                typeof(IncludeCheckEdit), typeof(RebuildSequencesRepositoryItemIncludeEdit),
                typeof(DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo), new DevExpress.XtraEditors.Drawing.CheckEditPainter(), false);

        protected override DevExpress.XtraEditors.Registrator.EditorClassInfo EditorClassInfo
        {
            get { return Info; }
        }

		internal static readonly Image IncludeImage = (Image)ServiceManager.Images.GetImage(21);

		/// <summary>
		/// Values that are not pairs fall back to the base mapping; a pair only ever yields Checked
		/// or Unchecked, never Indeterminate.
		/// </summary>
		protected override CheckState GetStateByValue(object val, bool allowGrayed)
		{
			SequencesSynchronizationObject comparisonObject = val as SequencesSynchronizationObject;
			if (comparisonObject == null)
			{
				return base.GetStateByValue(val, allowGrayed);
			}
			else
			{
				if (!GetInclude(comparisonObject))
					return CheckState.Unchecked;
				else
					return CheckState.Checked;
			}
		}

		/// <summary>
		/// Virtual so a subclass can read and write a flag other than Include; IncludeCheckEdit
		/// writes through SetInclude.
		/// </summary>
		protected internal virtual bool GetInclude(SequencesSynchronizationObject comparisonObject)
		{
			return comparisonObject.Include;
		}

		protected internal virtual void SetInclude(SequencesSynchronizationObject comparisonObject, bool value)
		{
			comparisonObject.Include = value;
		}
	}

	#endregion
}

#region OracleDataSynchronizationRebuildSequencesPageIncludeEdit

/// <summary>
/// Check editor whose toggles change the pair's Include flag in place instead of replacing the cell
/// value.
/// </summary>
internal class IncludeCheckEdit : DevExpress.XtraEditors.CheckEdit
{
	protected override DevExpress.XtraEditors.Registrator.EditorClassInfo EditorClassInfo
	{
		get { return Devart.SytaTor.Compare.Wizards.RebuildSequencesRepositoryItemIncludeEdit.Info; }
	}

	public override object EditValue
	{
        set
        {
            base.EditValue = value;
        }
        get
        {
            return base.EditValue;
        }
	}

    /// <summary>
    /// Only the setter is overridden, so reading CheckState uses the base behaviour.
    /// </summary>
    public override CheckState CheckState
    {
        set
        {
            // Any value other than a pair is handled by the base check edit as usual.
            SequencesSynchronizationObject obj = EditValue as SequencesSynchronizationObject;
            if (obj == null)
            {
                base.CheckState = value;
                return;
            }
            ((Devart.SytaTor.Compare.Wizards.RebuildSequencesRepositoryItemIncludeEdit)Properties).SetInclude(obj, value == CheckState.Checked);
            // The cell value is still the same object reference, so the display is refreshed and
            // EditValueChanged is raised by hand to make the grid notice the new state.
            ViewInfo.RefreshDisplayText = true;
            ViewInfo.UpdateEditValue();
            OnEditValueChanged();
        }
    }
}

#endregion
