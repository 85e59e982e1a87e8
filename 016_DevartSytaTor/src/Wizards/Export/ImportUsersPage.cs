/*
 * Maps source users to target users for an import in an editable grid bound to the Users table.
 * Each row holds a From/To pair, and the last row is kept as an empty placeholder for new entries.
 * On first activation the page fills both combo editors from the wizard's AvailableUsers and seeds
 * a row mapping the schema to itself. Row edits and the Delete key re-validate the table and
 * update the valid flag that CanContinue returns. SaveState joins every row except the placeholder
 * into the wizard's comma-separated FromUser and ToUser strings.
 */
using System;
using System.ComponentModel;
using System.Data;
using Devart.Shell.Wizards;
using Devart.SytaTor.Oracle;
using Devart.SytaTor;

using Devart.Common;

using DevExpress.XtraEditors;
using Devart.Shell;
using DF = Devart.SytaTor;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;


namespace Devart.SytaTor.Wizards.Export {
	
	/// <summary>
	/// Import Users page.
	/// </summary>
	public class ImportUsersPage : WizardPage
	{
		private System.ComponentModel.Container components = null;

		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riFromUser;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riToUser;
		private System.Data.DataTable Users;

		private System.Data.DataColumn colFromUser;
		private System.Data.DataColumn colToUser;

        private DevExpress.XtraGrid.Columns.GridColumn colFromUser1;
        private DevExpress.XtraGrid.Columns.GridColumn colToUser1;

		/// <summary>
		/// Constructs a new instance of ImportUsersPage
		/// </summary>
		/// <param name="wizard">The wizard this page belongs to.</param>
		public ImportUsersPage(IWizard wizard) : base(wizard) {
			InitializeComponent();
            ApplyResources();

            // These column names must equal the grid columns' FieldName values set in
            // InitializeComponent, or the grid columns stay unbound.
            colFromUser.ColumnName = "From user";
            colToUser.ColumnName = "To user";
        }

		/// <summary>
		/// Cleans up anything the page is using.
		/// </summary>
		/// <param name="disposing">A value indicating whether the object is disposing.</param>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Gets a value indicating whether the wizard can continue from this page to the next logical page in the wizard
		/// </summary>
		protected override bool CanContinue {
			get {
				return this.valid;
			}
		}
        bool firstActivated = false;
        /// <summary>
        /// Valid means the table has more than the placeholder row and no column errors; it is
        /// recomputed after each edit, deletion and save.
        /// </summary>
        bool valid = true;
        /// <summary>
		/// Loads the settings that are stored in this page of the wizard and updates the state of the page.
		/// </summary>
		/// <param name="reload">A value indicating whether to the wizard is reloading the state.</param>
		protected override void LoadStateInternal(bool reload) {
			base.LoadStateInternal(reload);

			// The grid is filled only on the first activation, so returning to the page keeps the
			// user's edits.
			if (firstActivated)
				return;
			firstActivated = true;

			ImportWizard wiz = Wizard as ImportWizard;
			if (wiz == null)
				return;

			// Both combos get the same user list, so any user can be chosen on either side.
			foreach (string user in wiz.AvailableUsers) {
				this.riFromUser.Items.Add(user);
				this.riToUser.Items.Add(user);
			}

			// The seeded row maps the schema name to itself; the empty row added next is the
			// trailing placeholder.
			DataRow row = Users.NewRow();
			row[0] = wiz.Schema.Name;
			row[1] = wiz.Schema.Name;
			Users.Rows.Add(row);
			Users.Rows.Add(Users.NewRow());
			valid = true;
		}

		/// <summary>
		/// Saves the state of this page to the underlying wizard. Should be called before moving to the
		/// next page in the wizard.
		/// </summary>
		public override void SaveState() {
			base.SaveState();

			ImportWizard wiz = Wizard as ImportWizard;
			if (wiz == null)
				return;

			// Both strings are cleared first, so an invalid table leaves them empty in the wizard.
			wiz.FromUser = wiz.ToUser = String.Empty;
			valid = (Users.Rows.Count > 1) && (!Users.HasErrors);
			if (!valid) {
				return;
			}

			// The loop stops before the last row, which is the placeholder. Example: rows A→B, C→D
			// and an empty row give FromUser "A, C" and ToUser "B, D", each name passed through
			// FormUserName first.
			for (int i = 0; i < Users.Rows.Count - 1; i++) {
				DataRow row = Users.Rows[i];
				string val1 = row[0].ToString().Trim();
				string val2 = row[1].ToString();

				val1 = ImportWizard.FormUserName(val1);
				val2 = ImportWizard.FormUserName(val2);

				if (i > 0) {
					val1 = ", " + val1;
					val2 = ", " + val2;
				}

				wiz.FromUser += val1;
				wiz.ToUser += val2;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.riFromUser = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.riToUser = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.Users = new System.Data.DataTable();
			this.colFromUser = new System.Data.DataColumn();
			this.colToUser = new System.Data.DataColumn();
			this.colFromUser1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colToUser1 = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riFromUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riToUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Users)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			this.gridControl.DataSource = this.Users;
			this.gridControl.Location = new System.Drawing.Point(8, 8);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																												this.riFromUser,
																												this.riToUser});
			this.gridControl.Size = new System.Drawing.Size(480, 248);
			this.gridControl.TabIndex = 5;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																									   this.gridView});
            this.gridControl.LostFocus += new EventHandler(OnLostFocus);
            // 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							this.colFromUser1,
																							this.colToUser1});
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowColumnResizing = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsHint.ShowCellHints = false;
			this.gridView.OptionsHint.ShowColumnHeaderHints = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsNavigation.EnterMoveNextColumn = true;
			this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
			this.gridView.OptionsView.ShowDetailButtons = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = true;
			this.gridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.OnRowUpdated);
            this.gridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.gridView.Click += new EventHandler(OnClick);
			// 
			// riFromUser
			// 
			this.riFromUser.AutoHeight = false;
			this.riFromUser.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																								   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riFromUser.Name = "riFromUser";
            this.riFromUser.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.riFromUser.ReadOnly = false;
			// 
			// riToUser
			// 
			this.riToUser.AutoHeight = false;
			this.riToUser.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																								 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riToUser.Name = "riToUser";
			this.riToUser.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.riToUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// Users
			// 
			this.Users.Columns.AddRange(new System.Data.DataColumn[] {
																		 this.colFromUser,
																		 this.colToUser});
			this.Users.TableName = "Users";
			// 
			// colFromUser1
			// 
			this.colFromUser1.ColumnEdit = this.riFromUser;
			this.colFromUser1.FieldName = "From user";
			this.colFromUser1.Name = "colFromuser1";
			this.colFromUser1.Visible = true;
			this.colFromUser1.VisibleIndex = 0;
			// 
			// colToUser1
			// 
			this.colToUser1.ColumnEdit = this.riToUser;
			this.colToUser1.FieldName = "To user";
			this.colToUser1.Name = "colTouser1";
			this.colToUser1.Visible = true;
			this.colToUser1.VisibleIndex = 1;
			// 
			// ImportUsersPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.gridControl});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ImportUsersPage";
			this.Size = new System.Drawing.Size(500, 270);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riFromUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riToUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Users)).EndInit();
			this.ResumeLayout(false);

            this.colFromUser1.Caption = "From user";
            this.colToUser1.Caption = "To user";

        }

        private void ApplyResources() {
            // The localized captions replace the literal captions set at the end of
            // InitializeComponent.
            this.colFromUser1.Caption = OracleSchemaToolsRes.ImportUsersPage_colFromuser1_Caption;
            this.colToUser1.Caption = OracleSchemaToolsRes.ImportUsersPage_colTouser1_Caption;
        }
		#endregion

		private void OnRowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e) {
            DataRowView rowView = e.Row as DataRowView;
            // The grid's new-item row is skipped; only existing data rows are validated.
            if ((rowView == null) || (rowView.IsNew))
				return;

			DataRow row = rowView.Row;
			string fromUser = row[0].ToString().Trim();
			string toUser = row[1].ToString().Trim();

			// A row with both sides blank is deleted unless it is the last row, which stays as the
			// placeholder with its errors cleared.
			if (fromUser == String.Empty && toUser == String.Empty) {
				if (row == Users.Rows[Users.Rows.Count - 1]) {
					row.SetColumnError(0, String.Empty);
					row.SetColumnError(1, String.Empty);
				}
				else {
					row.Delete();
				}
			}
			else {
				// Each blank side gets a column error, which sets HasErrors and blocks Continue
				// until both sides are filled.
				if (fromUser == String.Empty)
					row.SetColumnError(0, OracleSR.ErrorInvalidImportUsersSpecified);
				else
					row.SetColumnError(0, String.Empty);
				
				if (toUser == String.Empty)
					row.SetColumnError(1, OracleSR.ErrorInvalidImportUsersSpecified);
				else
					row.SetColumnError(1, String.Empty);

				// Filling in the placeholder turns it into a real row, so a new empty placeholder
				// is appended and the grid is refreshed.
				if (row == Users.Rows[Users.Rows.Count - 1]) {
					Users.Rows.Add(Users.NewRow());
					gridView.RefreshData();
				}
			}

			this.valid = (Users.Rows.Count > 1) && (!Users.HasErrors);
			this.UpdateButtons();
		}

		
        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != System.Windows.Forms.Keys.Delete)
				return;
			// The key is marked handled, so only this method processes Delete; the last row can
			// never be deleted here.
			e.Handled = true;

			DataRow row = gridView.GetDataRow(gridView.FocusedRowHandle);
			if (row == null || row == Users.Rows[Users.Rows.Count - 1])
				return;
            gridView.DeleteRow(gridView.FocusedRowHandle);

			this.valid = (Users.Rows.Count > 1) && (!Users.HasErrors);
			this.UpdateButtons();
        }

        private void OnClick(object sender, System.EventArgs e) {
            DXMouseEventArgs args = e as DXMouseEventArgs;
            // Only mouse clicks commit the current row, which raises RowUpdated and runs its
            // validation.
            if (args != null)
                this.gridView.UpdateCurrentRow();
        }

		private void OnLostFocus(object sender, System.EventArgs e) {
            // Closing the editor when the grid loses focus ends any in-place edit before focus
            // moves on.
            this.gridView.HideEditor();
		}
    }
}
