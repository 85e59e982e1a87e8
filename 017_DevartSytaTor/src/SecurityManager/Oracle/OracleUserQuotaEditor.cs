/*
 * Edits an Oracle user's storage quota for each tablespace, using a grid with one row per
 * tablespace and a detail group for the focused row. LoadToControlsInternal fills quotaTable from
 * the security object's tablespace list, putting the user's own TablespaceQuota objects into the
 * rows where they exist. Focusing a row passes its quota to CurrentQuotaInfo, which fills the
 * detail controls between BeginLoading and EndLoading, and the change handlers act only when
 * Loading is false. The handlers write byte values into that same quota object, refresh the grid
 * and set WasChanged, whose setter adds the quota to the user's collection if it is not already
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Devart.SytaTor.DbObjects;
using MessageException = Devart.Shell.MessageException;

namespace Devart.SytaTor.SecurityManager.Oracle
{
	internal class OracleUserQuotaEditor : SytaTor.Security.SecurityEditorPage
	{
		#region Inner Types

		/// <summary>
		/// Set as the quota column's custom DisplayFormat. GetFormat returns itself only for
		/// ICustomFormatter, so the grid sends cell formatting to Format.
		/// </summary>
		public class QuotaFormatter : IFormatProvider, ICustomFormatter
		{
			#region IFormatProvider Members
			public object GetFormat(Type formatType)
			{
				if (formatType == typeof(ICustomFormatter))
					return this;
				return null;
			}
			#endregion

			#region ICustomFormatter Members
			/// <summary>
			/// Returns an empty string for anything that is not a TablespaceQuota. Otherwise it
			/// returns the unlimited or none text, or the value in local units with a KB or MB
			/// suffix; a value in bytes gets no suffix.
			/// </summary>
			public string Format(string format, object arg, IFormatProvider formatProvider)
			{
				TablespaceQuota quota = arg as TablespaceQuota;
				if (null == quota)
					return string.Empty;

				QuotaValue value;
				QuotaUnits units;
				decimal quotaLocalValue;

				OracleUser.QuotaToParameters(quota.Quota, out units, out value, out quotaLocalValue);
				if (value == QuotaValue.Unlimited)
					return OracleSR.QuotaUnlimites;
				else
					if (value == QuotaValue.None)
						return OracleSR.QuotaNone;

				string suffix = string.Empty;
				switch (units)
				{
					case QuotaUnits.KBytes:
						suffix = " " + GlossaryRes.UnitsKBytes;
						break;
					case QuotaUnits.MBytes:
						suffix = " " + GlossaryRes.UnitsMBytes;
						break;
				}

				return quotaLocalValue + suffix;
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Used as the DataColumn names, the grid column keys and the row indexers, so all three
		/// must agree.
		/// </summary>
		private static string COLUMN_NAME = "Tablespace";
		private static string COLUMN_QUOTA = "Quota";

		private System.ComponentModel.Container components;
		/// <summary>
		/// The Quota column has type object and holds the TablespaceQuota instance itself, so
		/// changing CurrentQuotaInfo changes the row's value directly.
		/// </summary>
		private DataTable quotaTable = null;
		private TablespaceQuota currentQuotaInfo = null;

		private GridControl dgQuotas;
		private GridView dgQuotasView;

		private LabelControl lbQuota;
		private ComboBoxEdit cbQuota;
		private LabelControl lbQuotaValue;
		private LabelControl lbUnit;
		private TextEdit edValue;
		private ComboBoxEdit cbUnit;

		private GroupControl gbTablespace;
		private DataColumn colName;
		private DataColumn colQuota;

		string defaultTitle = string.Empty;
		/// <summary>
		/// True while cbQuota_SelectedIndexChanged rewrites edValue, so edValue_TextChanged does
		/// not recompute the quota partway through the switch.
		/// </summary>
		private bool updateUI = false;
		/// <summary>
		/// Quota in local units from the last loaded row; it is put back into edValue when the user
		/// switches to an explicit value.
		/// </summary>
		private Decimal lastSizeValue;

		public OracleUserQuotaEditor()
		{
			InitializeComponent();
			UpdateLocalization();

			colName.ColumnName = COLUMN_NAME;
			colQuota.ColumnName = COLUMN_QUOTA;

			// Read after UpdateLocalization, so the localized caption is the base that the
			// tablespace name is appended to.
			defaultTitle = gbTablespace.Text;
			// Runs the setter with null, which disables the detail controls until a row is
			// focused.
			CurrentQuotaInfo = null;
			// The order matters: the setter uses (int)QuotaValue as the index, and the handler
			// reads 0 as none, 1 as unlimited and 2 as an explicit value.
			cbQuota.Properties.Items.Add(OracleSR.QuotaNone);
			cbQuota.Properties.Items.Add(OracleSR.QuotaUnlimites);
			cbQuota.Properties.Items.Add(OracleSR.QuotaValue);

			// The index must match (int)QuotaUnits and the cases in calculateSizeInBytes: 0 is
			// bytes, 1 is KB, 2 is MB.
			cbUnit.Properties.Items.Add(GlossaryRes.UnitsBytes);
			cbUnit.Properties.Items.Add(GlossaryRes.UnitsKBytes);
			cbUnit.Properties.Items.Add(GlossaryRes.UnitsMBytes);
		}

		public override string Id
		{
			get { return "PageTablespaceQuota"; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != components)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override bool WasChanged
		{
			set
			{
				base.WasChanged = value;

				// A row for a tablespace without a quota holds a new object that is not in
				// TablespaceQuotas, so the first edit adds it here.
				if (wasChanged && null != currentQuotaInfo && null != ((SytaTor.Security.SecurityEditorPage)this).LocalObject)
				{
					OracleUser user = LocalObject as OracleUser;
					if (user.TablespaceQuotas[currentQuotaInfo.Tablespace] == null)
						user.TablespaceQuotas.Add(currentQuotaInfo);
				}
			}
		}

		private TablespaceQuota CurrentQuotaInfo
		{
			get { return currentQuotaInfo; }
			set
			{
				currentQuotaInfo = value;
				if (currentQuotaInfo != null)
				{
					BeginLoading();
					QuotaValue val;
					QuotaUnits units;
					OracleUser.QuotaToParameters(currentQuotaInfo.Quota, out units, out val, out lastSizeValue);
					string newTitle = defaultTitle + " " + currentQuotaInfo.Tablespace;

					if (gbTablespace.Text != newTitle)
						gbTablespace.Text = newTitle;

					cbQuota.SelectedIndex = (int)val;
					cbUnit.SelectedIndex = (int)units;
					// An unlimited quota shows an empty value box.
					edValue.Text = val == QuotaValue.Unlimited ? string.Empty : lastSizeValue.ToString();
					EndLoading();
				}

				UpdateQuotaSettingsUI();
			}
		}

		/// <summary>
		/// Objects that are not an OracleUser are ignored. InitPage binds the grid only on the
		/// first load, when LocalObject is still null.
		/// </summary>
		protected override void LoadToControlsInternal(DbObject dbObj)
		{
			if (!(dbObj is OracleUser))
				return;

			if (null == LocalObject)
				InitPage();

			base.LoadToControlsInternal(dbObj);

			var isNonPublicUser = !((OracleUser)dbObj).IsPublic;
			dgQuotas.Enabled = lbQuota.Enabled = cbQuota.Enabled = lbQuotaValue.Enabled = lbUnit.Enabled =
				edValue.Enabled = cbUnit.Enabled = gbTablespace.Enabled = isNonPublicUser;

			ICollection<string> tablespaceList = ((OracleSecurity)Hierarchy.GetProperty("SecurityObject")).Tablespaces;

			quotaTable.Clear();
			foreach (string tablespaceName in tablespaceList)
			{
				DataRow row = quotaTable.NewRow();
				row.ItemArray = GetQuotaRowData(new TablespaceQuota(tablespaceName, 0));
				quotaTable.Rows.Add(row);
			}

			// Replaces each placeholder with the user's own quota object if there is one, so that
			// later edits change the user's data directly. Tablespaces with no quota keep a zero
			// placeholder.
			for (int i = 0; i < quotaTable.Rows.Count; i++)
			{
				TablespaceQuota currentQuotaInfo = quotaTable.Rows[i][COLUMN_QUOTA] as TablespaceQuota;
				TablespaceQuota tablespaceQuota = ((OracleUser)dbObj).TablespaceQuotas[currentQuotaInfo.Tablespace];
				if (tablespaceQuota != null)  //update quota
				{
					quotaTable.Rows[i][COLUMN_QUOTA] = tablespaceQuota;
				}
				else
				{
					currentQuotaInfo.Quota = 0;
					quotaTable.Rows[i][COLUMN_QUOTA] = currentQuotaInfo;
				}
			}
			quotaTable.AcceptChanges();
			dgQuotas.RefreshDataSource();
			// Loads the detail controls from whichever row is now focused.
			SelectFocusedQuota();
		}

		private void InitPage()
		{
			// Init dgQuotas
			dgQuotas.DataSource = quotaTable;

			dgQuotasView.OptionsBehavior.Editable = false;

			dgQuotasView.PopulateColumns(quotaTable);

			for (int i = 0; i < dgQuotasView.Columns.Count; i++)
			{
				dgQuotasView.Columns[i].OptionsColumn.AllowFocus = false;
				dgQuotasView.Columns[i].OptionsColumn.AllowMove = false;
				dgQuotasView.Columns[i].OptionsColumn.AllowSort = DefaultBoolean.False;
				dgQuotasView.Columns[i].OptionsFilter.AllowFilter = false;
				dgQuotasView.Columns[i].OptionsColumn.AllowEdit = false;
			}
			dgQuotasView.Columns[COLUMN_QUOTA].DisplayFormat.FormatType = FormatType.Custom;
			dgQuotasView.Columns[COLUMN_QUOTA].DisplayFormat.Format = new QuotaFormatter();
		}

		private object[] GetQuotaRowData(TablespaceQuota quota)
		{
			return new object[] { quota.Tablespace, quota };
		}

		/// <summary>
		/// Parses edValue and converts it to bytes. It also stores the raw number in
		/// CurrentQuotaInfo.Quota before the caller overwrites it. Empty text or a value of zero or
		/// less gives 0. Bytes are rounded up to a multiple of 8192: 10000 gives 16384. KB are
		/// rounded up to a multiple of 8 KB: 10 gives ceil(1.25)*8192 = 16384. MB are multiplied by
		/// 1048576: 3 gives 3145728. Any exception reports InvalidValue and returns 0.
		/// </summary>
		private decimal calculateSizeInBytes()
		{
			try
			{
				decimal sizeValue = 0;
				if (edValue.Text == string.Empty)
					return 0;
				sizeValue = CurrentQuotaInfo.Quota = Convert.ToDecimal(edValue.Text);
				if (sizeValue <= 0)
					sizeValue = 0;
				if (sizeValue == 0)
					return 0;
				switch (cbUnit.SelectedIndex)
				{
					case 0: //bytes
						return (decimal)Math.Ceiling((double)sizeValue / 8192) * 8192;
					case 1: //KB
						return (decimal)Math.Ceiling((double)sizeValue / 8) * 8192;
					case 2: //MB
						return sizeValue * 1024 * 1024;
					default:
						return sizeValue;
				}
			}
			catch
			{
				ServiceManager.HandleException(this, new MessageException(ErrorsRes.InvalidValue));
				return 0;
			}
		}

		/// <summary>
		/// The value and unit boxes are enabled only for an explicit value (index 2). When no quota
		/// is selected or the user is public, everything is disabled and the title is reset.
		/// </summary>
		private void UpdateQuotaSettingsUI()
		{
			bool enabled = CurrentQuotaInfo != null && !((OracleUser)this.LocalObject).IsPublic;
			cbQuota.Enabled = enabled;
			edValue.Enabled = cbQuota.SelectedIndex == 2 && enabled;
			cbUnit.Enabled = cbQuota.SelectedIndex == 2 && enabled;
			if (!enabled && (gbTablespace.Text != defaultTitle))
				gbTablespace.Text = defaultTitle;
		}

		private void SelectFocusedQuota()
		{
			// A null row, for example when nothing is focused, sets CurrentQuotaInfo to null and
			// disables the detail controls.
			DataRow currentRow = dgQuotasView.GetDataRow(dgQuotasView.FocusedRowHandle);
			CurrentQuotaInfo = (currentRow != null) ?
				currentRow[COLUMN_QUOTA] as TablespaceQuota : null;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dgQuotas = new GridControl();
			this.dgQuotasView = new GridView();
			this.quotaTable = new DataTable();
			this.colName = new DataColumn();
			this.colQuota = new DataColumn();
			this.gbTablespace = new GroupControl();
			this.lbQuota = new LabelControl();
			this.lbUnit = new LabelControl();
			this.lbQuotaValue = new LabelControl();
			this.cbQuota = new ComboBoxEdit();
			this.edValue = new TextEdit();
			this.cbUnit = new ComboBoxEdit();
			this.gbTablespace.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgQuotas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgQuotasView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.quotaTable)).BeginInit();
			this.SuspendLayout();
			// 
			// dgQuotas
			// 
			this.dgQuotas.EmbeddedNavigator.Name = "";
			this.dgQuotas.Location = new System.Drawing.Point(8, 8);
			this.dgQuotas.MainView = this.dgQuotasView;
			this.dgQuotas.Name = "dgQuotas";
			this.dgQuotas.Size = new System.Drawing.Size(334, 384);
			this.dgQuotas.TabIndex = 4;
			this.dgQuotas.ViewCollection.AddRange(new BaseView[] {
												this.dgQuotasView});
			// 
			// dgQuotasView
			// 
			this.dgQuotasView.GridControl = this.dgQuotas;
			this.dgQuotasView.Name = "dgQuotasView";
			this.dgQuotasView.OptionsView.ShowGroupPanel = false;
			this.dgQuotasView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.dgQuotasView_FocusedRowChanged);
			this.dgQuotasView.FocusRectStyle = DrawFocusRectStyle.None;
			// 
			// quotaTable
			// 
			this.quotaTable.Columns.AddRange(new DataColumn[] {
													this.colName,
													this.colQuota});
			this.quotaTable.TableName = "Quotas";
			// 
			// colName
			// 
			this.colName.Caption = "Tablespace";
			this.colName.DataType = typeof(string);
			this.colName.DefaultValue = string.Empty;
			// 
			// colQuota
			// 
			this.colQuota.Caption = "Quota";
			this.colQuota.DataType = typeof(object);
			this.colQuota.DefaultValue = null;
			// 
			// gbTablespace
			// 
			this.gbTablespace.Controls.Add(this.lbQuota);
			this.gbTablespace.Controls.Add(this.lbUnit);
			this.gbTablespace.Controls.Add(this.lbQuotaValue);
			this.gbTablespace.Controls.Add(this.cbQuota);
			this.gbTablespace.Controls.Add(this.edValue);
			this.gbTablespace.Controls.Add(this.cbUnit);
			this.gbTablespace.Location = new System.Drawing.Point(350, 8);
			this.gbTablespace.Name = "gbTablespace";
			this.gbTablespace.Size = new System.Drawing.Size(248, 128);
			this.gbTablespace.TabIndex = 6;
			this.gbTablespace.TabStop = false;
			this.gbTablespace.Text = "Tablespace";
			// 
			// lbQuota
			// 
			this.lbQuota.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lbQuota.Location = new System.Drawing.Point(16, 28);
			this.lbQuota.Name = "lbQuota";
			this.lbQuota.Size = new System.Drawing.Size(38, 16);
			this.lbQuota.TabIndex = 0;
			this.lbQuota.Text = "Quota:";
			// 
			// lbUnit
			// 
			this.lbUnit.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lbUnit.Location = new System.Drawing.Point(16, 92);
			this.lbUnit.Name = "lbUnit";
			this.lbUnit.Size = new System.Drawing.Size(28, 16);
			this.lbUnit.TabIndex = 4;
			this.lbUnit.Text = "Unit:";
			// 
			// lbQuotaValue
			// 
			this.lbQuotaValue.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.lbQuotaValue.Location = new System.Drawing.Point(16, 60);
			this.lbQuotaValue.Name = "lbQuotaValue";
			this.lbQuotaValue.Size = new System.Drawing.Size(36, 16);
			this.lbQuotaValue.TabIndex = 2;
			this.lbQuotaValue.Text = "Value:";
			// 
			// cbQuota
			// 
			this.cbQuota.Location = new System.Drawing.Point(96, 24);
			this.cbQuota.Name = "cbQuota";
			this.cbQuota.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.cbQuota.Size = new System.Drawing.Size(136, 21);
			this.cbQuota.TabIndex = 1;
			this.cbQuota.SelectedIndexChanged += new System.EventHandler(this.cbQuota_SelectedIndexChanged);
			// 
			// edValue
			// 
			this.edValue.Location = new System.Drawing.Point(96, 56);
			this.edValue.Name = "edValue";
			this.edValue.Size = new System.Drawing.Size(136, 20);
			this.edValue.TabIndex = 3;
			this.edValue.Text = "";
			this.edValue.TextChanged += new System.EventHandler(this.edValue_TextChanged);
			// 
			// cbUnit
			// 
			this.cbUnit.Location = new System.Drawing.Point(96, 88);
			this.cbUnit.Name = "cbUnit";
			this.cbUnit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.cbUnit.Size = new System.Drawing.Size(136, 21);
			this.cbUnit.TabIndex = 5;
			this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbUnit_SelectedIndexChanged);
			// 
			// OracleUserQuotaEditor
			// 
			this.AutoScroll = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dgQuotas);
			this.Controls.Add(this.gbTablespace);
			this.Name = "OracleUserQuotaEditor";
			this.Size = new System.Drawing.Size(600, 400);
			this.Visible = true;
			this.gbTablespace.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgQuotas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgQuotasView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.quotaTable)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateLocalization()
		{
			colName.Caption = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_colName_Caption;
			colQuota.Caption = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_colQuota_Caption;
			gbTablespace.Text = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_gbTablespace_Text;
			lbQuota.Text = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_lbQuota_Text;
			lbUnit.Text = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_lbUnit_Text;
			lbQuotaValue.Text = SytaTor.Oracle.OracleObjectEditorsRes.OracleUserQuotaEditorPage_lbQuotaValue_Text;
		}

		private void dgQuotasView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			SelectFocusedQuota();
		}

		/// <summary>
		/// None stores 0 and unlimited stores -1. An explicit value puts back lastSizeValue, raised
		/// to 0 if it was negative, and converts it to bytes. updateUI stops the text change from
		/// recomputing a second time.
		/// </summary>
		private void cbQuota_SelectedIndexChanged(object sender, EventArgs ea)
		{
			if (!Loading && currentQuotaInfo != null)
			{
				updateUI = true;
				switch (cbQuota.SelectedIndex)
				{
					case 0:
						edValue.Text = "0";
						CurrentQuotaInfo.Quota = 0;
						break;
					case 1:
						edValue.Text = string.Empty;
						CurrentQuotaInfo.Quota = -1;
						break;
					case 2:
						if (lastSizeValue < 0)
							lastSizeValue = 0;
						edValue.Text = lastSizeValue.ToString();
						CurrentQuotaInfo.Quota = calculateSizeInBytes();
						break;
				}
				quotaTable.AcceptChanges();
				// The row already holds the changed object, and refreshing redraws its formatted
				// text.
				dgQuotas.RefreshDataSource();
				WasChanged = true;
				updateUI = false;
			}
			UpdateQuotaSettingsUI();
		}

		/// <summary>
		/// Converts the current text again using the newly selected unit.
		/// </summary>
		private void cbUnit_SelectedIndexChanged(object sender, EventArgs ea)
		{
			if (!Loading && currentQuotaInfo != null)
			{
				CurrentQuotaInfo.Quota = calculateSizeInBytes();
				quotaTable.AcceptChanges();
				dgQuotas.RefreshDataSource();
				WasChanged = true;
			}
		}

		/// <summary>
		/// Recomputes the byte quota on each edit unless the cbQuota handler set the text
		/// (updateUI) or a row is being loaded.
		/// </summary>
		private void edValue_TextChanged(object sender, EventArgs e)
		{
			if (!updateUI && !Loading && currentQuotaInfo != null)
			{
				CurrentQuotaInfo.Quota = calculateSizeInBytes();
				quotaTable.AcceptChanges();
				dgQuotas.RefreshDataSource();
				WasChanged = true;
			}
		}
	}
}
