/*
 * Lets the user pick an Oracle directory alias and a shared file-system path, and returns both
 * once the dialog closes with OK. While the constructor runs, the alias combo is disabled and a
 * background operation lists the directories on the connection. Its Done handler refills the
 * combo, reselects the starting alias if it is found, and enables the controls again. Picking the
 * first combo item runs the listing again, and the New button issues CREATE DIRECTORY and then
 * refreshes. On OK, OnClosing copies the alias and path into fields and keeps the dialog open if
 * either is empty; a listing still running is cancelled when the form closes.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Common.AsyncOperation;


namespace Devart.SytaTor.Compare.Oracle
{
	internal sealed class OracleAliasAndPathForm : SizeableDialog
	{
		private LabelControl lbDirectoryAlias;
		private ComboBoxEdit ecbDirectoryAlias;
		private SimpleButton btNewDirectoryAlias;
		private LabelControl lbSharedPath;
		private TextEdit edSharedPath;
		private SimpleButton btBrowseSharedPath;
		private SimpleButton btCancel;
		private SimpleButton btOK;

		private IDataConnectionSupport dataConnectionSupport;
		private string aliasName;
		private string sharedPath;
		/// <summary>
		/// Current directory listing, or null after it has been stopped; both the Done handler and
		/// GetAliasName read its DirectoryEntries.
		/// </summary>
		private DirectoryListOperation refreshOracleListOp;

		public OracleAliasAndPathForm(IDataConnectionSupport dataConnectionSupport, string aliasName, string sharedPath, string aliasNameToolTip, string sharedPathToolTip)
		{
			this.dataConnectionSupport = dataConnectionSupport;
			this.aliasName = aliasName;
			this.sharedPath = sharedPath;

			InitializeComponent();
			InitializeLanguage();

			// The starting alias goes into the text before the listing starts, so the Done handler
			// can match and select it.
			ecbDirectoryAlias.Text = aliasName;
			ecbDirectoryAlias.ToolTip = aliasNameToolTip;
			edSharedPath.Text = sharedPath;
			edSharedPath.ToolTip = sharedPathToolTip;

			RefreshDirectories();
		}

		public string GetDirectoryAlias()
		{
			return aliasName;
		}

		public string GetDirectoryPath()
		{
			return sharedPath;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// An alias counts only if it matches a listed directory ignoring case, so a typed
				// name that is not in the list becomes empty and brings up the warning below.
				aliasName = GetAliasName();
				sharedPath = GetSharedPath();

				if (String.IsNullOrEmpty(GetDirectoryAlias()))
				{
					e.Cancel = true;
					ServiceManager.Messages.ShowWarning(this, OracleCompareSR.EmptyDirectoryAlias);
					ecbDirectoryAlias.Focus();
					ecbDirectoryAlias.SelectAll();
					return;
				}

				if (String.IsNullOrEmpty(GetDirectoryPath()))
				{
					e.Cancel = true;
					ServiceManager.Messages.ShowWarning(this, OracleCompareSR.EmptyDirectoryPath);
					edSharedPath.Focus();
					edSharedPath.SelectAll();
					return;
				}
			}

			// Cancelling detaches the Done handler, so it does not run after the form has closed.
			if (IsAsyncOperationInProgress)
				StopAsyncOperationImmediately();

			base.OnClosing(e);
		}

		private bool IsAsyncOperationInProgress
		{
			get { return refreshOracleListOp != null && !refreshOracleListOp.IsDone; }
		}

		private void RefreshDirectories()
		{
			if (dataConnectionSupport == null)
				throw new InvalidOperationException("The Oracle directories could not be refreshed.");

			// One listing runs at a time; the constructor, the refresh item and the New button all
			// start it.
			if (IsAsyncOperationInProgress)
				throw new InvalidOperationException("The refresh operation is already in a progress.");

			// These stay disabled until the Done handler enables them again.
			ecbDirectoryAlias.Enabled = btNewDirectoryAlias.Enabled = false;

			refreshOracleListOp = new DirectoryListOperation(dataConnectionSupport);
			refreshOracleListOp.Done += new EventHandler<AsyncOperationEventArgs>(refreshOracleListOp_Done);
			refreshOracleListOp.Start(false);
		}

		private void StopAsyncOperationImmediately()
		{
			if (!IsAsyncOperationInProgress)
				return;

			refreshOracleListOp.Cancel();
			refreshOracleListOp.Done -= new EventHandler<AsyncOperationEventArgs>(refreshOracleListOp_Done);
			refreshOracleListOp = null;
		}

		private void refreshOracleListOp_Done(object sender, AsyncOperationEventArgs e)
		{
			var values = refreshOracleListOp.DirectoryEntries;

			refreshOracleListOp.Done -= new EventHandler<AsyncOperationEventArgs>(refreshOracleListOp_Done);
			ecbDirectoryAlias.Properties.Items.Clear();
			ecbDirectoryAlias.Properties.Items.Add(DbStringsRes.RefreshDatabasesItem);

			// Index 0 holds the refresh item, so entry i sits at combo index i + 1; a match on the
			// third entry (i = 2) selects index 3. If several entries match, the last one wins; if
			// none match, the text is cleared.
			int aliasIndex = -1;
			for (int i = 0; i < values.Count; i++)
			{
				DirectoryEntry oraDirectory = values[i];
				ecbDirectoryAlias.Properties.Items.Add(oraDirectory);

				if (String.Equals(oraDirectory.DirectoryName, ecbDirectoryAlias.Text, StringComparison.OrdinalIgnoreCase))
					aliasIndex = i + 1;
			}

			if (aliasIndex > 0)
				ecbDirectoryAlias.SelectedIndex = aliasIndex;
			else
				ecbDirectoryAlias.Text = String.Empty;

			ecbDirectoryAlias.Enabled = btNewDirectoryAlias.Enabled = true;
		}

		private bool CreateDirectory(string directoryName, string directoryPath)
		{
			if (!dataConnectionSupport.IsOpen)
				dataConnectionSupport.Open();

			try
			{
				// The name goes through QuoteDirectoryName, and single quotes in the path are
				// doubled for the SQL literal (a'b becomes a''b); any error is reported through
				// ServiceManager and the method returns false.
				QueryHelper.ExecuteNonQuery(dataConnectionSupport, string.Format("CREATE DIRECTORY {0} as '{1}'", QuoteDirectoryName(directoryName), directoryPath == null ? null : directoryPath.Replace("'", "''")), null);
			}
			catch (Exception ex)
			{
				ServiceManager.HandleException(this, ex);
				return false;
			}
			return true;
		}

		private static string QuoteDirectoryName(string directoryName)
		{
			// A name passes unchanged if it is empty, a plain identifier (a letter, then letters,
			// digits, _, $ or #) or already wrapped in double quotes; anything else is wrapped in
			// double quotes with inner quotes doubled, so my dir becomes "my dir".
			if (String.IsNullOrEmpty(directoryName) || Regex.IsMatch(directoryName, @"^(?:[A-Za-z][A-Za-z0-9_$#]*|""[^""]+"")$"))
				return directoryName;
			return "\"" + directoryName.Replace("\"", "\"\"") + "\"";
		}

		private string GetAliasName()
		{
			// Returns the listed spelling rather than the typed text, so typing backup when BACKUP
			// is listed gives BACKUP; no match gives an empty string.
			foreach (var item in refreshOracleListOp.DirectoryEntries)
			{
				if (String.Equals(item.DirectoryName, ecbDirectoryAlias.Text, StringComparison.OrdinalIgnoreCase))
					return item.DirectoryName;
			}
			return string.Empty;
		}

		private string GetSharedPath()
		{
			string sharedPath = edSharedPath.Text.Trim();
			// The placeholder shown for an empty box counts as no path, so text equal to it is
			// returned as empty.
			if (sharedPath == CompareSR.DataSynchronizationOptionEditText_SynchronizeViaFiles)
			{
				return string.Empty;
			}
			return sharedPath;
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.lbDirectoryAlias = new LabelControl();
			this.ecbDirectoryAlias = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btNewDirectoryAlias = new SimpleButton();
			this.lbSharedPath = new LabelControl();
			this.edSharedPath = new TextEdit();
			this.btBrowseSharedPath = new SimpleButton();
			this.btCancel = new SimpleButton();
			this.btOK = new SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.ecbDirectoryAlias.Properties)).BeginInit();
			this.SuspendLayout();
			//
			// lbDirectoryAlias
			//
			this.lbDirectoryAlias.Location = new System.Drawing.Point(5, 27);
			this.lbDirectoryAlias.AutoSizeMode = LabelAutoSizeMode.None;
			this.lbDirectoryAlias.Text = "Direct&ory:";
			this.lbDirectoryAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.lbDirectoryAlias.TabIndex = 1;
			// 
			// Ecbdirectoryalias
			// 
			this.ecbDirectoryAlias.Location = new System.Drawing.Point(88, 24);
			this.ecbDirectoryAlias.Size = new System.Drawing.Size(290, 20);
			this.ecbDirectoryAlias.MinimumSize = new System.Drawing.Size(290, 20);
			this.ecbDirectoryAlias.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ecbDirectoryAlias.Properties.AutoComplete = true;
			this.ecbDirectoryAlias.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo));
			this.ecbDirectoryAlias.SelectedIndexChanged += new EventHandler(ecbDirectoryAlias_SelectedIndexChanged);
			this.ecbDirectoryAlias.TabIndex = 2;
			// 
			// Btnewdirectoryalias
			// 
			this.btNewDirectoryAlias.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btNewDirectoryAlias.Location = new System.Drawing.Point(385, 24);
			this.btNewDirectoryAlias.Text = "Ne&w...";
			this.btNewDirectoryAlias.Click += new EventHandler(btNewDirectoryAlias_Click);
			this.btNewDirectoryAlias.TabIndex = 3;
			// 
			// lbsharedpath
			// 
			this.lbSharedPath.Location = new System.Drawing.Point(5, 55);
			this.lbSharedPath.AutoSizeMode = LabelAutoSizeMode.None;
			this.lbSharedPath.Text = "&Shared path:";
			this.lbSharedPath.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.lbSharedPath.TabIndex = 4;
			// 
			// Edsharedpath
			// 
			this.edSharedPath.Location = new System.Drawing.Point(88, 54);
			this.edSharedPath.Name = "edSharedPath";
			this.edSharedPath.Size = new System.Drawing.Size(290, 20);
			this.edSharedPath.MinimumSize = new System.Drawing.Size(290, 20);
			this.edSharedPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.edSharedPath.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(edSharedPath_CustomDisplayText);
			this.edSharedPath.TabIndex = 5;
			// 
			// Btbrowsesharedpath
			// 
			this.btBrowseSharedPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btBrowseSharedPath.Location = new System.Drawing.Point(385, 54);
			this.btBrowseSharedPath.Name = "btBrowseSharedPath";
			this.btBrowseSharedPath.Click += new EventHandler(btBrowseSharedPath_Click);
			this.btBrowseSharedPath.Text = "B&rowse...";
			this.btBrowseSharedPath.TabIndex = 6;
			// 
			// Btcancel
			// 
			this.btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btCancel.Location = new System.Drawing.Point(385, 90);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 7;
			this.btCancel.Text = "&Cancel";
			// 
			// Btok
			// 
			this.btOK.Location = new System.Drawing.Point(303, 90);
			this.btOK.Name = "btOK";
			this.btOK.TabIndex = 8;
			this.btOK.Text = "&OK";
			this.btOK.Click += new EventHandler(btOK_Click);
			// 
			// OracleAliasAndPathForm
			// 
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(475, 130);
			this.Controls.Add(this.lbDirectoryAlias);
			this.Controls.Add(this.ecbDirectoryAlias);
			this.Controls.Add(this.btNewDirectoryAlias);
			this.Controls.Add(this.lbSharedPath);
			this.Controls.Add(this.edSharedPath);
			this.Controls.Add(this.btBrowseSharedPath);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OracleAliasAndPathForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select directory and path";
			((System.ComponentModel.ISupportInitialize)(this.ecbDirectoryAlias.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region InitializeLanguage

		private void InitializeLanguage()
		{
			this.lbDirectoryAlias.Text = OracleCompareRes.OracleAliasAndPathForm_lbDirectoryAlias_Text;
			this.btNewDirectoryAlias.Text = OracleCompareRes.OracleAliasAndPathForm_btNewDirectoryAlias_Text;
			this.lbSharedPath.Text = OracleCompareRes.OracleAliasAndPathForm_lbSharedPath_Text;
			this.btBrowseSharedPath.Text = OracleCompareRes.OracleAliasAndPathForm_btBrowseSharedPath_Text;
			this.btCancel.Text = OracleCompareRes.OracleAliasAndPathForm_btCancel_Text;
			this.btOK.Text = OracleCompareRes.OracleAliasAndPathForm_btOK_Text;
			this.Text = OracleCompareRes.OracleAliasAndPathForm_this_Text;
		}
		#endregion

		private void edSharedPath_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
		{
			// An empty path shows the synchronize-via-files text instead of a blank box;
			// GetSharedPath maps that text back to empty.
			if (String.IsNullOrEmpty(e.DisplayText))
			{
				e.DisplayText = CompareSR.DataSynchronizationOptionEditText_SynchronizeViaFiles;
			}
		}

		private void ecbDirectoryAlias_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = this.ecbDirectoryAlias.SelectedIndex;
			// SelectedIndex is -1 when the text matches no item.
			if (selectedIndex < 0 || selectedIndex >= this.ecbDirectoryAlias.Properties.Items.Count)
				return;

			var item = this.ecbDirectoryAlias.Properties.Items[selectedIndex] as DirectoryEntry;

			// Only the refresh item at index 0 is not a DirectoryEntry, so picking it reloads the
			// list; picking an entry puts its name into the text.
			if (item == null)
			{
				RefreshDirectories();
				return;
			}

			this.ecbDirectoryAlias.Text = item.DirectoryName;
		}

		private void btNewDirectoryAlias_Click(object sender, EventArgs e)
		{
			using (NewOracleDirectoryForm createDirectoryForm = new NewOracleDirectoryForm())
			{
				// The directory is created only when the sub-dialog returns OK, and the list is
				// reloaded only if creation succeeded; setting the text first lets the Done
				// handler select the new entry.
				if (createDirectoryForm.ShowDialog(this) == DialogResult.OK && CreateDirectory(createDirectoryForm.GetDirectoryAlias(), createDirectoryForm.GetDirectoryPath()))
				{
					this.ecbDirectoryAlias.Text = createDirectoryForm.GetDirectoryAlias();
					RefreshDirectories();
				}
			}
		}

		private void btBrowseSharedPath_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.ShowNewFolderButton = true;
				// The browser opens at the current path, and cancelling it leaves the box
				// unchanged.
				dialog.SelectedPath = edSharedPath.Text;
				dialog.Description = OracleCompareSR.BrowseFolderDialogTitleForOracleDirectory;
				if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					this.edSharedPath.Text = dialog.SelectedPath;
				}
			}

		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog, which passes through the checks in
			// OnClosing.
			this.DialogResult = DialogResult.OK;
		}
	}

}
