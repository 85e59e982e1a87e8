/*
 * Builds an export wizard page where the user picks database tables, and turns the picked tables
 * into the table-list and query strings stored on the wizard. The page owns one
 * OracleExportDataConnectionHierarchy at a time: LoadStateInternal creates it once and feeds it to
 * the ObjectSelectControl, and the show-all check box rebuilds it under a different SchemaType.
 * Refresh, lock and selection events from the hierarchy and the control all flow into
 * UpdateButtons, which keeps Next disabled while a refresh or selection change is running. The
 * hierarchy trims each schema's children down to the Tables category, so tables appear directly
 * under their schema. FinishPage shows the outcome of either an export or an import run and lets
 * the user open a log in Notepad.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.DbObjectsUI;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.Windows.Forms;
using Devart.Windows.Forms.XtraEditors;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// A <see cref="WizardPage"/> descendant to select tables to move from source (database) to destination (file).
	/// </summary>
	public class ExportTablePage: WizardPage
	{
		private ObjectSelectControl ocTables;
		/// <summary>
		/// Set by the control's Lock event and cleared by Unlock; while true, InProgress keeps Next
		/// disabled.
		/// </summary>
		private bool inSelectionChanging;
		private DSimpleButton btQuery;
		private DCheckEdit chkShowAll;
		private Container components;
		private ExportQueryForm queryEditForm;
		/// <summary>
		/// Guards LoadStateInternal so the hierarchy and tree are built only on the first
		/// activation, keeping the user's selection on later returns to the page.
		/// </summary>
		private bool loadState;
		private IExportWizard exportWizard;
		private IDataConnectionHierarchy dataConnectionHierarchy;
		/// <summary>
		/// Handlers are kept in fields so the same delegate instances can be detached from the
		/// hierarchy in ConnectionTablesHierarchies.
		/// </summary>
		private EventHandler endRefreshLoad;
		private EventHandler<NodeEventArgs> startRefreshLoad;
		private EventHandler<HierarchyAsyncErrorEventArgs> asyncErrorLoad;
		private EventHandler showAllChanged;
		/// <summary>
		/// True until the tree has been initialized once; after that, a show-all change clears and
		/// refreshes the existing hierarchy instead of re-initializing the tree.
		/// </summary>
		private bool cleanRefresh;

		public ExportTablePage(IWizard wizard): base(wizard)
		{
			Name = "ExportTablePage";
			base.Padding = Paddings.DefaultPadding;

			ocTables = new ObjectSelectControl();
			ocTables.Name = "ocTables";
			ocTables.Dock = DockStyle.Fill;
			ocTables.ShowHeader = true;
			ocTables.UseFullName = true;
			ocTables.LeftText = OracleSR.ExportTablePage_LeftText;
			ocTables.RightText = OracleSR.ExportTablePage_RightText;
			ocTables.Lock += OcTablesLock;
			ocTables.Unlock += OcTablesUnlock;	
			ocTables.SelectedObjectsChanged += OcTablesSelectedObjectsChanged;

			chkShowAll = new DCheckEdit();
			chkShowAll.Name = "chkShowAll";
			chkShowAll.Text = OracleSchemaToolsRes.ExportTablePage_chkShowAll_Text;
			
			btQuery = new DSimpleButton();
			btQuery.Name = "btQuery";
			btQuery.Text = OracleSchemaToolsRes.ExportTablePage_btQuery_Text;
			
			DTableLayoutPanel tlpMain = new DTableLayoutPanel();
			tlpMain.Name = "tlpMain";
			tlpMain.BeginLayout()
				.Add(ocTables, 0, 0).ColSpan(3).FillVertically(100).FillHorizontally(1, 100)
				.Add(chkShowAll, 0, 1)
				.Add(btQuery, 2, 1)
				.EndLayout();

			this.Controls.Add(tlpMain);
			Scaling.AutoScale(this, AutoScaleMode.Font);
			
			startRefreshLoad = new EventHandler<NodeEventArgs>(StartRefreshLoad);
			endRefreshLoad = new EventHandler(EndRefreshLoad);
			asyncErrorLoad = new EventHandler<HierarchyAsyncErrorEventArgs>(AsyncErrorLoad);
			showAllChanged = new EventHandler(CheckShowAll_CheckedChanged);
			
			chkShowAll.CheckedChanged += showAllChanged;
			btQuery.Click += new System.EventHandler(this.BtUserQueryClick);

			// The cast requires every wizard hosting this page to implement IExportWizard.
			exportWizard = (IExportWizard)wizard;
		}

		/// <summary>
		/// Dispose wizard page
		/// </summary>
		/// <param name="disposing"> true if unmanaged and managed resources should be disposed;
		/// otherwise, false. </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Any exception from stopping the refresh is swallowed so disposal of the
					// hierarchy and forms still runs.
					ocTables.StopRefresh(false);
				}
				catch
				{
				}
				
				if (dataConnectionHierarchy != null)
					ConnectionTablesHierarchies();
				if (components != null)
					components.Dispose();
				if (queryEditForm != null)
					queryEditForm.Dispose();
			}

			base.Dispose(disposing);
		}

		private bool InProgress
		{
			get
			{
				// True while the tables control is locked or the hierarchy is loading.
				return inSelectionChanging || dataConnectionHierarchy != null && dataConnectionHierarchy.IsRefreshing;
			}
		}
		
		/// <summary>
		/// True if any table is selected in ocTables.
		/// </summary>
		protected override bool CanContinue
		{
			get
			{
				// Both a non-empty selection and an idle hierarchy are needed.
				return ocTables.SelectedObjectsCount != 0 && !InProgress;
			}
		}

		/// <summary>
		/// Get SchemaType based on value chose CheckEdit 
		/// </summary>
		private SchemaType encapsulateSchemaType()
		{
			// With the box unchecked only the user's own objects are listed; checked, AllObjects
			// is kept only when the connection itself uses it, otherwise access is widened to
			// AllUserAccessObjects.
			SchemaType type = exportWizard.ConnectionSupport.SchemaType;
			if (!chkShowAll.Checked)
				return SchemaType.UserObjects;
			if (type == SchemaType.AllObjects)
				return SchemaType.AllObjects;
			return SchemaType.AllUserAccessObjects;
		}

		/// <summary>
		/// When "overridden" in a derived page, performs the actions necessary to activate the wizard page.
		/// </summary>
		/// <param name="reload">True if the page should reset its current state when it is activated.</param>
		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			
			if (loadState)
				return;
			loadState = true;

			if (dataConnectionHierarchy != null)
				ConnectionTablesHierarchies();

			dataConnectionHierarchy = new OracleExportDataConnectionHierarchy(exportWizard.ConnectionSupport);
			cleanRefresh = true;
			dataConnectionHierarchy.RefreshStarted += startRefreshLoad;
			dataConnectionHierarchy.Refreshed += endRefreshLoad;
			dataConnectionHierarchy.AsyncError += asyncErrorLoad;

			// Either branch ends in CheckShowAll_CheckedChanged exactly once: setting Checked
			// raises the event, and when the value already matches the handler is called directly
			// so the tree is still initialized.
			bool isShow = exportWizard.ConnectionSupport.SchemaType != SchemaType.UserObjects;
			if (isShow != chkShowAll.Checked)
				chkShowAll.Checked = isShow;
			else
				CheckShowAll_CheckedChanged(chkShowAll, null);
			
			// Select node of the wizard's schema
			if (exportWizard.Schema != null)
				ocTables.ExpandNodeByPath(exportWizard.Schema.Name);
			
			UpdateButtons();
		}

		/// <summary>
		/// Performs the tasks associated with moving off the wizard page.
		/// </summary>
		public override void SaveState()
		{
			base.SaveState();

			// All wizard buttons are disabled while the pending refresh is stopped, and the
			// finally block restores them even if stopping throws.
			Wizard.SetButtonsState(WizardButtons.All, false);
			try
			{
				ocTables.StopRefresh(true);
			}
			finally
			{
				Wizard.SetButtonsState(WizardButtons.All, true);
			}
			
			UpdateButtons();
			// Names are quoted when the client version number is below 92060; ExpName is formed
			// from the selected tables against the connection's database as the current schema.
			exportWizard.ExpName = GetTableNames(exportWizard.ClientVersionNumber < 92060, exportWizard.ConnectionSupport.Database, ocTables.SelectedObjects, false);
			
			// An empty string is stored when the query dialog was never opened.
			if (queryEditForm != null)
				exportWizard.QueryTables = queryEditForm.Query;
			else
				exportWizard.QueryTables = string.Empty;
		}
		
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			Wizard.SetButtonsState(WizardButtons.Next, !InProgress);
		}

		private void EnableHyperlink()
		{
			if (queryEditForm != null)
			{
				// Bold text on the button signals that a non-empty query has been entered.
				if (queryEditForm.Query.Length > 0)
					btQuery.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
				else
					btQuery.Appearance.FontStyleDelta = System.Drawing.FontStyle.Regular;
			}
		}

		/// <summary>
		/// selectedObjects maps each key to a SortedList of INode entries; the node objects of all
		/// lists are flattened into one list of tables.
		/// </summary>
		internal static string GetTableNames(bool needQuote, string currentSchema, System.Collections.Hashtable selectedObjects, bool worldwide)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (System.Collections.DictionaryEntry basicItem in selectedObjects)
			{
				foreach (System.Collections.DictionaryEntry categoryItem in (System.Collections.SortedList) basicItem.Value)
					list.Add(((INode) categoryItem.Value).NodeObject);
			}
			if (list.Count == 0)
				return string.Empty;
			
			// When all tables share one owner they stay unsorted and the owner is omitted only if
			// it equals currentSchema; mixed owners are sorted by owner and every name is
			// owner-qualified. For example, EMP and DEPT both owned by SCOTT with currentSchema
			// SCOTT give "EMP, DEPT"; if currentSchema were HR each would use its FullName.
			if (!worldwide)
			{
				bool isAllowedNeedQuote = true;
				string ownerName = ((IDbObject) list[0]).Owner;
				foreach (IDbObject table in list)
				{
					if (table.Owner != ownerName)
					{
						isAllowedNeedQuote = false;
						break;
					}
				}
				worldwide = isAllowedNeedQuote;
					
				if (!worldwide)
					list.Sort(new ExportTablePageSorter());
				
				worldwide = worldwide && (ownerName == currentSchema);
			}
			// Each entry is replaced in place by its formatted string, so after this loop the list
			// holds strings rather than IDbObject items.
			for (int index = 0; index < list.Count; index++)
				list[index] = GetFormattedTableName((IDbObject)list[index], needQuote, !worldwide);

			string result = string.Empty;
			foreach (string tableName in list)
				result += tableName;
			// Each formatted name ends with ", ", so the last two characters are dropped; an empty
			// result is left as is.
			if (result.Length >= 2)
				result = result.Remove(result.Length - 2, 2);
			return result;
		}
		
		internal static string GetFormattedTableName(IDbObject table, bool needQuote, bool needOwner)
		{
			bool isIdentity;
			string tableName = FormatTableName(table, needQuote, needOwner, out isIdentity);
			// Names that needed validation are wrapped in single quotes; with needQuote this
			// yields a double-quoted name inside single quotes, such as '"EMP"'.
			if (isIdentity)
				tableName = '\'' + tableName + '\'';
			return tableName + ", ";
		}
		
		private static string FormatTableName(IDbObject table, bool needQuote, bool needOwner, out bool isIdentity)
		{
			isIdentity = false;
			ISchemaObjectNameConverter converter = ServiceManager.GetContainer(table.ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
			// The name is run through the provider's converter; if the result differs from the
			// stored name, the name is treated as needing quoting.
			string validatedTable = converter.Validate(table.Name, ValidateOptions.ToSingleQuote | ValidateOptions.TrimBeginningAndEnding | ValidateOptions.ToUpperUnquoted, null);
			bool isTable = table.Name != validatedTable;
			bool isOwner = needOwner;
			// The owner is checked only when it will be printed, so an unusual owner name does not
			// affect unqualified output.
			if (needOwner)
				isOwner = (table.Owner != converter.Validate(table.Owner, ValidateOptions.ToSingleQuote | ValidateOptions.TrimBeginningAndEnding | ValidateOptions.ToUpperUnquoted, null));				
			
			// Names the converter leaves unchanged are returned as stored, with FullName used when
			// the owner is wanted.
			if (!isTable && !isOwner)
			{
				if (needOwner)
					return table.FullName;
				return table.Name;
			}
			isIdentity = true;
			if (needQuote)
			{
				if (needOwner)
					return string.Format("\"{0}.{1}\"", table.Owner, table.Name);
				return string.Format("\"{0}\"", table.Name);
			}
			// else
			if (needOwner)
				return table.FullName;
			// else
			return validatedTable;
		}
		
		/// <summary>
		/// Detaches this page's handlers before disposing the hierarchy, so a late event cannot
		/// reach a page whose hierarchy field is null.
		/// </summary>
		private void ConnectionTablesHierarchies()
		{
			dataConnectionHierarchy.RefreshStarted -= startRefreshLoad;
			dataConnectionHierarchy.Refreshed -= endRefreshLoad;
			dataConnectionHierarchy.AsyncError -= asyncErrorLoad;

			dataConnectionHierarchy.TryDispose();

			dataConnectionHierarchy = null;
		}

		private void BtUserQueryClick(object sender, System.EventArgs e)
		{
			// The query form is created once and kept, so its text persists between openings and
			// is read in SaveState.
			if (queryEditForm == null)
				queryEditForm = new ExportQueryForm(exportWizard.ConnectionSupport);
			string initText = queryEditForm.Query;
			// Cancel restores the text that was there before the dialog opened, discarding edits.
			if(queryEditForm.ShowDialog((IWin32Window) FindForm()) == DialogResult.Cancel)
			{
				queryEditForm.Query = initText;
				return;
			}
			EnableHyperlink();
		}

		private void CheckShowAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// The check box cannot change while a load is running: its value is flipped back with
			// the handler detached so the revert does not re-enter this method.
			if (dataConnectionHierarchy.IsRefreshing)
			{
				chkShowAll.CheckedChanged -= showAllChanged;
				chkShowAll.Checked = !chkShowAll.Checked;
				chkShowAll.CheckedChanged += showAllChanged;
				return;
			}
			
			ServiceManager.Wait.Start();
			try
			{
				dataConnectionHierarchy.SchemaType = encapsulateSchemaType();
				// The first call binds the hierarchy to the tree; later calls reuse the binding,
				// clearing selected objects and cached nodes before reloading with the new
				// SchemaType.
				if (cleanRefresh)
				{
					ocTables.InitializeTree(dataConnectionHierarchy);
					cleanRefresh = false;
				} 
				else
				{
					ocTables.ClearObjects();
					dataConnectionHierarchy.ClearHierarchy();
					dataConnectionHierarchy.StartRefresh(null);
				}
			}
			catch (Exception ex)
			{
				// Failures are reported through the shell's exception handler rather than
				// propagated to the check box event.
				ServiceManager.HandleException(this, ex);
			}
			finally
			{
				ServiceManager.Wait.Stop();
			}
		}

		private void collection_PropertyListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// The check box stays disabled for the duration of a refresh; EndRefreshLoad and
		/// AsyncErrorLoad both re-enable it.
		/// </summary>
		private void StartRefreshLoad(object sender, NodeEventArgs e)
		{
			UpdateButtons();
			chkShowAll.Enabled = false;
		}

		private void EndRefreshLoad(object sender, System.EventArgs e)
		{
			UpdateButtons();
			chkShowAll.Enabled = true;
		}

		private void AsyncErrorLoad(object sender, AsyncExceptionEventArgs e)
		{
			UpdateButtons();
			chkShowAll.Enabled = true;
		}

		private void OcTablesSelectedObjectsChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		
		// when tables container locks, disable this check box
		private void OcTablesLock(object sender, System.EventArgs e)
		{
			chkShowAll.Enabled = false;
			inSelectionChanging = true;
			UpdateButtons();
		}

		// when tables container unlocks, enable this check box
		private void OcTablesUnlock(object sender, System.EventArgs e)
		{
			chkShowAll.Enabled = true;
			inSelectionChanging = false;
			UpdateButtons();
		}
	} // class ExportTablePage
} // namespace Devart.SytaTor.Wizards.Export

namespace Devart.SytaTor.DbObjectsUI
{
	/// <summary>
	/// Limits the browsing tree to schemas and their tables, loading children under a SchemaType
	/// chosen by the export page.
	/// </summary>
	internal class OracleExportDataConnectionHierarchy: DataConnectionHierarchy
	{
		/// <summary>
		/// Defaults to AllUserAccessObjects until the page assigns a value.
		/// </summary>
		private SchemaType schemaType = SchemaType.AllUserAccessObjects;
		
		public OracleExportDataConnectionHierarchy(IDataConnectionSupport connectionSupport): base(connectionSupport)
		{
		}

		public override SchemaType SchemaType
		{
			get
			{
				return schemaType;
			}

			set
			{
				schemaType = value;
			}
		}

		/// <summary>
		/// Return the children of the Tables category
		/// </summary>
		protected override System.Collections.IList DoCreateChildren(IDbCommandExtension command, object entity, bool refresh, System.Threading.CancellationToken token)
		{
			System.Collections.IList result = null;
			
			IContainerObject parent = entity as IContainerObject;
			// Children are loaded using the page's SchemaType rather than the connection's own
			// setting.
			result = DbObjectManager.CreateChildren(command, parent, refresh, schemaType, token);
					
			// Remove unused categories
			for (int i = 0; i < result.Count; i++)
				if (result[i] is DbObjectCollection)
				{
					DbObjectCollection collectionItem = (DbObjectCollection) result[i];
					if (!collectionItem.Name.Equals(Devart.Shell.GlossaryRes.Tables))
						result.RemoveAt(i--);
				}
			
			// Find category Tables
			DbObjectCollection collection = null;
			foreach (object objectItem in result)
				if (objectItem is DbObjectCollection)
				{
					DbObjectCollection collectionItem = (DbObjectCollection) objectItem;
					if (collectionItem.Name.Equals(Devart.Shell.GlossaryRes.Tables))
					{
						collection = collectionItem;
						result = null;
						break;
					}
				}
			 
			// When a Tables category exists, its children replace the result, so tables appear
			// directly beneath the schema node; otherwise the remaining non-category items are
			// returned.
			if (collection != null)
				result = CreateChildren((object) collection, refresh, token);
			
			return result;
		}

		/// <summary>
		/// Create nodes
		/// </summary>
		protected override Devart.Shell.INode CreateNode(Devart.Shell.INode parent, object entity)
		{
			Devart.Shell.INode node = base.CreateNode(parent, entity);
			
			// Always leaf of tables
			if (node != null && node.NodeObject is DbTable)
				((Node) node).IsAlwaysLeaf = true;
			
			return node;
		}

	}

	// sort object by owner
	internal class ExportTablePageSorter: System.Collections.IComparer
	{
		public int Compare(object object1, object object2)
		{
			// Ordering uses string.Compare on the owner name, so tables from one owner end up next
			// to each other.
			return string.Compare(((IDbObject) object1).Owner, ((IDbObject) object2).Owner);
		}
	}
}

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// Final page shared by export and import wizards, showing the result message and an option
	/// tied to the log.
	/// </summary>
	internal class FinishPage: WizardPage
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lbComplete;
		private DevExpress.XtraEditors.CheckEdit chkLog;
		private System.Windows.Forms.Label lbViewLog;
		private bool exportWizardView = true;
		
		public FinishPage(IWizard wizard): base(wizard)
		{
			InitializeComponent();
			// Export mode is chosen by wizard name; any other wizard is later cast to
			// ImportWizard.
			exportWizardView = (wizard.Name == "UtilityExportWizard");
		}
		
		/// <summary>
		/// Dispose wizard page
		/// </summary>
		/// <param name="disposing"> true if unmanaged and managed resources should be disposed;
		/// otherwise, false. </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Function for preview TextReport
		/// </summary>
		/// <param name="path"></param>
		/// <param name="getter"></param>
		public static void PreviewTextReport(string path, MessageGetter getter)
		{
			string text = String.Empty;
			// A file that is missing yields empty text and falls through to writing the generated
			// report.
			if (path.Length > 0)
			{
				try
				{
					StreamReader reader = new StreamReader(path);
					text = reader.ReadToEnd();
					reader.Close();
				}
				catch(System.IO.FileNotFoundException)
				{
					text = String.Empty;
				}
			}
			// With no path given a temporary file is created, and the getter's text is written
			// there.
			if (path.Length == 0)
				path = System.IO.Path.GetTempFileName();
			
			// The getter is only called when the file had no content; an existing non-empty file
			// is shown as it is.
			if (text.Length == 0)
			{
				StreamWriter streamWriter = new StreamWriter(path);
				streamWriter.Write(getter());
				streamWriter.Close();
			}

			System.Diagnostics.Process.Start("notepad", path);
		}

		/// <summary>
		/// When "overridden" in a derived page, performs the actions necessary to activate the wizard page.
		/// </summary>
		/// <param name="reload">True if the page should reset its current state when it is activated.</param>
		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);

			string message;
			bool allowLog;
			
			if (exportWizardView)
			{
				lbViewLog.Text = OracleSR.CheckViewLogExport;

				message = ((IExportWizard)this.Wizard).ResultMessage;
				chkLog.Text = OracleSR.ExpLogText;
				allowLog = ((IExportWizard)this.Wizard).ProcessStarted;
			} else
			{
				lbViewLog.Text = OracleSR.CheckViewLogImport;
				
				message = ((ImportWizard)this.Wizard).ExecutionMessage;
				chkLog.Text = OracleSR.ImpLogText;
				allowLog = ((ImportWizard)this.Wizard).AllowLog;
			}
			
			// When no log can be produced, the option and its label are disabled and the box is
			// cleared.
			if (!allowLog)
			{
				chkLog.Checked = false;
				chkLog.Enabled = false;
				lbViewLog.Enabled = false;
			}

			using (Graphics graph = Graphics.FromHwnd(this.Handle))
			{
				SizeF lbCompleteSize = graph.MeasureString(message, this.Font);
				this.lbComplete.Text = message;
				// Height is the number of wrapped lines times the line height: text measuring 920
				// pixels in a 460-pixel label gives (int)(2 + 1) = 3 lines, so three line heights.
				this.lbComplete.Height = (int)((lbCompleteSize.Width / this.lbComplete.Width) + 1) * (int)lbCompleteSize.Height;
			}
			// The view-log label is placed below the message with a gap equal to the message's top
			// margin, and the check box 8 pixels under that.
			lbViewLog.Top = lbComplete.Bottom + lbComplete.Top;
			chkLog.Top = lbViewLog.Bottom + 8;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbComplete = new System.Windows.Forms.Label();
			this.chkLog = new DevExpress.XtraEditors.CheckEdit();
			this.lbViewLog = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbComplete
			// 
			this.lbComplete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbComplete.Location = new System.Drawing.Point(32, 32);
			this.lbComplete.Name = "lbComplete";
			this.lbComplete.Size = new System.Drawing.Size(460, 48);
			this.lbComplete.TabIndex = 0;
			// 
			// chkLog
			// 
			this.chkLog.Location = new System.Drawing.Point(56, 160);
			this.chkLog.Name = "chkLog";
			this.chkLog.Size = new System.Drawing.Size(296, 24);
			this.chkLog.TabIndex = 1;
			this.chkLog.CheckedChanged += new System.EventHandler(this.chkLog_CheckedChanged);
			// 
			// lbViewLog
			// 
			this.lbViewLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbViewLog.Location = new System.Drawing.Point(32, 112);
			this.lbViewLog.Name = "lbViewLog";
			this.lbViewLog.Size = new System.Drawing.Size(460, 32);
			this.lbViewLog.TabIndex = 2;
			// 
			// FinishPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[]{this.lbViewLog,
																		 this.chkLog,
																		 this.lbComplete});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "FinishPage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}
		#endregion

		private void chkLog_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changes made while the page is loading, such as clearing the box in
			// LoadStateInternal, are not written back to the wizard.
			if (!IsLoading)
			{
				if (exportWizardView)
					((IExportWizard)this.Wizard).UseTempFile = chkLog.Checked;
				else
					((ImportWizard)this.Wizard).IsRunningIncrementalImport = chkLog.Checked;
			}
		}
	}
}
