/*
 * Popup content that lists each compile object type as a checkable tree node, with a tri-state
 * Select all box. Its OK and Cancel buttons only raise events for the owner. Each node shows the
 * type's caption and keeps the raw type string in Tag. CheckedTypes reads those tags, and
 * CheckedTypeCaptions reads the displayed text. The owner sets SelectedTypes and calls
 * UpdateCheckedNodes to sync the checks, which also recomputes the Select all state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectTypesPopupControl : UserControl
	{
		private IContainer components;

		private TableLayoutPanel tlpMain;

		private CheckEdit chkAllObjects;

		private SimpleButton btOk;

		private SimpleButton btCancel;

		private TreeList tlObjectTypes;

		public event EventHandler OkClicked;

		public event EventHandler CancelClicked;

		public CompileObjectTypesPopupControl()
		{
			InitializeComponent();
			LocalizeComponent();
			// Images are used only when the shell service is present. Otherwise the image list is
			// null and every node gets image index -1.
			tlObjectTypes.SelectImageList = ((ServiceManager.Shell == null) ? null : ServiceManager.Images.ImageList);
			// The single column is created in code rather than by the designer. GetNodeCaption
			// reads node text from this column.
			NameColumn = tlObjectTypes.Columns.Add();
			NameColumn.VisibleIndex = 0;
			string[] allTypes = CompileManagerViewModel.CompileObjectTypes;
			foreach (string text in allTypes)
			{
				int imageIndex = ((tlObjectTypes.SelectImageList == null) ? (-1) : CompileManagerViewModel.GetImageIndex(text, false));
				tlObjectTypes.AppendNode(new string[1] { CompileManagerViewModel.GetTypeCaption(text) }, -1, imageIndex, imageIndex, imageIndex, CheckState.Unchecked).Tag = text;
			}
			btCancel.Text = GlossaryRes.CancelButton;
			btOk.Text = GlossaryRes.OkButton;
		}

		public string[] SelectedTypes { get; set; }

		public string[] CheckedTypes
		{
			get
			{
				return tlObjectTypes.GetAllCheckedNodes().Select((TreeListNode node) => Convert.ToString(node.Tag)).ToArray();
			}
		}

		public string[] CheckedTypeCaptions
		{
			get
			{
				return tlObjectTypes.GetAllCheckedNodes().Select(GetNodeCaption).ToArray();
			}
		}

		private TreeListColumn NameColumn { get; set; }

		public void UpdateCheckedNodes()
		{
			if (SelectedTypes == null || SelectedTypes.Count() == 0)
			{
				tlObjectTypes.UncheckAll();
			}
			else
			{
				foreach (TreeListNode node in tlObjectTypes.Nodes)
				{
					// A node is checked only when its raw type string, not its caption, appears in
					// SelectedTypes.
					node.CheckState = (SelectedTypes.Contains(node.Tag) ? CheckState.Checked : CheckState.Unchecked);
				}
			}
			UpdateSelectAllState();
		}

		private void UpdateSelectAllState()
		{
			// The grayed state is enabled only while the value is set here. Code can therefore
			// show Indeterminate for a partial selection, while a user click just toggles between
			// checked and unchecked.
			chkAllObjects.Properties.AllowGrayed = true;
			int count = tlObjectTypes.GetAllCheckedNodes().Count;
			if (count == 0)
			{
				chkAllObjects.CheckState = CheckState.Unchecked;
			}
			else
			{
				// For example, 3 checked out of 10 types gives Indeterminate, and 10 out of 10
				// gives Checked.
				chkAllObjects.CheckState = ((count != CompileManagerViewModel.CompileObjectTypes.Length) ? CheckState.Indeterminate : CheckState.Checked);
			}
			chkAllObjects.Properties.AllowGrayed = false;
		}

		private void tlObjectTypes_AfterCheckNode(object sender, NodeEventArgs e)
		{
			// This runs only for checks made while focus is inside the tree. CheckAll, UncheckAll
			// and UpdateCheckedNodes therefore do not recompute the box from here while it is
			// changing.
			if (((Control)tlObjectTypes).ContainsFocus)
			{
				UpdateSelectAllState();
			}
		}

		private void chkAllObjects_CheckStateChanged(object sender, EventArgs e)
		{
			// Indeterminate is ignored, so when UpdateSelectAllState sets the gray state, the node
			// checks are left untouched.
			switch (chkAllObjects.CheckState)
			{
			case CheckState.Unchecked:
				tlObjectTypes.UncheckAll();
				break;
			case CheckState.Checked:
				tlObjectTypes.CheckAll();
				break;
			}
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			if (CancelClicked != null)
			{
				CancelClicked(this, EventArgs.Empty);
			}
		}

		private void btOk_Click(object sender, EventArgs e)
		{
			if (OkClicked != null)
			{
				OkClicked(this, EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tlpMain = new System.Windows.Forms.TableLayoutPanel();
			chkAllObjects = new DevExpress.XtraEditors.CheckEdit();
			tlObjectTypes = new DevExpress.XtraTreeList.TreeList();
			btCancel = new DevExpress.XtraEditors.SimpleButton();
			btOk = new DevExpress.XtraEditors.SimpleButton();
			tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)chkAllObjects.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)tlObjectTypes).BeginInit();
			this.SuspendLayout();
			tlpMain.ColumnCount = 3;
			tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpMain.Controls.Add(chkAllObjects, 0, 0);
			tlpMain.Controls.Add(tlObjectTypes, 0, 1);
			tlpMain.Controls.Add(btCancel, 2, 2);
			tlpMain.Controls.Add(btOk, 1, 2);
			tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpMain.Location = new System.Drawing.Point(0, 0);
			tlpMain.Name = "tlpMain";
			tlpMain.RowCount = 3;
			tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpMain.Size = new System.Drawing.Size(298, 222);
			tlpMain.TabIndex = 0;
			tlpMain.SetColumnSpan(chkAllObjects, 3);
			chkAllObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			chkAllObjects.Location = new System.Drawing.Point(0, 0);
			chkAllObjects.Margin = new System.Windows.Forms.Padding(0);
			chkAllObjects.Name = "chkAllObjects";
			chkAllObjects.Properties.AllowGrayed = true;
			chkAllObjects.Properties.Caption = "Select &all";
			chkAllObjects.Size = new System.Drawing.Size(298, 19);
			chkAllObjects.TabIndex = 1;
			chkAllObjects.CheckStateChanged += new System.EventHandler(chkAllObjects_CheckStateChanged);
			tlpMain.SetColumnSpan(tlObjectTypes, 3);
			tlObjectTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			tlObjectTypes.Location = new System.Drawing.Point(0, 27);
			tlObjectTypes.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
			tlObjectTypes.Name = "tlObjectTypes";
			tlObjectTypes.OptionsBehavior.Editable = false;
			tlObjectTypes.OptionsView.ShowCheckBoxes = true;
			tlObjectTypes.OptionsView.ShowColumns = false;
			tlObjectTypes.OptionsView.ShowHorzLines = false;
			tlObjectTypes.OptionsView.ShowIndicator = false;
			tlObjectTypes.OptionsView.ShowRoot = false;
			tlObjectTypes.OptionsView.ShowVertLines = false;
			tlObjectTypes.Size = new System.Drawing.Size(298, 164);
			tlObjectTypes.TabIndex = 2;
			tlObjectTypes.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(tlObjectTypes_AfterCheckNode);
			btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btCancel.Location = new System.Drawing.Point(223, 199);
			btCancel.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
			btCancel.Name = "btCancel";
			btCancel.Size = new System.Drawing.Size(75, 23);
			btCancel.TabIndex = 4;
			btCancel.Click += new System.EventHandler(btCancel_Click);
			btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btOk.Location = new System.Drawing.Point(144, 199);
			btOk.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
			btOk.Name = "btOk";
			btOk.Size = new System.Drawing.Size(75, 23);
			btOk.TabIndex = 3;
			btOk.Click += new System.EventHandler(btOk_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(tlpMain);
			this.Name = "CompileObjectTypesPopupControl";
			this.Size = new System.Drawing.Size(298, 222);
			tlpMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)chkAllObjects.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)tlObjectTypes).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Replaces the caption set in InitializeComponent with the resource string.
		/// </summary>
		private void LocalizeComponent()
		{
			chkAllObjects.Properties.Caption = Devart.SytaTor.Oracle.OracleCompileManagerRes.CompileObjectTypesPopupControl_chkAllObjects_Properties_Caption;
		}

		private string GetNodeCaption(TreeListNode node)
		{
			return node.GetDisplayText(NameColumn);
		}
	}
}
