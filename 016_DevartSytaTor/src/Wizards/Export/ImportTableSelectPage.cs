/*
 * Lets the user pick tables from an Oracle connection's object hierarchy and stores the chosen
 * names in the ImportWizard's TableList. On first load the page builds a hierarchy from the
 * wizard's connection support, subscribes to its refresh events, and sets the "show all" check box
 * from the connection's schema type, which starts the first tree load. Toggling the check box
 * changes the hierarchy's schema type and reloads the tree. While a refresh runs, the check box
 * and Cancel are disabled. Continue needs at least one selected object and no refresh in progress.
 * SaveState stops any refresh before reading the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Devart.Common;
using Devart.Data.Oracle;
using Devart.SytaTor.Data;

using DF = Devart.SytaTor;
using DevExpress.XtraEditors;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.Windows.Forms;
using Devart.Windows.Forms.XtraEditors;

namespace Devart.SytaTor.Wizards.Export
{
    /// <summary>
    /// Select Tables page.
    /// </summary>
    public class ImportTableSelectPage : WizardPage
    {
        private System.ComponentModel.Container components = null;

        private ObjectSelectControl oc;
        private DCheckEdit chkAll;

        /// <summary>
        /// Set true right after the hierarchy is created and cleared by the first OnSchemaChanged,
        /// so that call runs InitializeTree and every later call clears and refreshes instead.
        /// </summary>
        private bool firstActivated = false;
        private ImportWizard wizard;

        private IDataConnectionHierarchy hierarchy;

        /// <summary>
        /// The delegates are kept in fields so the same instances can be unsubscribed in
        /// RemoveHanlers, and so OnSchemaChanged can detach and reattach the check box handler.
        /// </summary>
        private EventHandler<NodeEventArgs> RefreshStartedHandler;
        private EventHandler RefreshCompletedHandler;
        private EventHandler<HierarchyAsyncErrorEventArgs> RefreshFailedHandler;
        private EventHandler CheckAllChanged;

        /// <summary>
        /// Guards the one-time hierarchy setup in LoadStateInternal; unlike firstActivated, it is
        /// cleared before the tree is loaded.
        /// </summary>
        private bool isFirstActivated = true;

        /// <summary>
        /// Constructs a new instance of ImportTableSelectPage
        /// </summary>
        /// <param name="wizard">The wizard this page belongs to.</param>
        public ImportTableSelectPage(IWizard wizard) : base(wizard)
        {
            Name = "ImportTableSelectPage";
            Padding = Devart.Windows.Forms.Paddings.DefaultPadding;

            // UseFullName is set so the selected objects carry full names, which SaveState passes
            // to ExportTablePage.GetTableNames.
            oc = new ObjectSelectControl();
            oc.Name = "ocTables";
            oc.Dock = DockStyle.Fill;
            oc.UseFullName = true;
            oc.LeftText = OracleSR.ExportTablePage_LeftText;
            oc.RightText = OracleSR.ExportTablePage_RightText;
            oc.SelectedObjectsChanged += OnObjectSelectionChanged;

            chkAll = new DCheckEdit();
            chkAll.Name = "chkAll";
            chkAll.Text = OracleSchemaToolsRes.ImportTableSelectPage_chkShowAll_Text;

            DTableLayoutPanel tlpMain = new DTableLayoutPanel();
            tlpMain.Name = "tlpMain";

            // The object selector fills row 0 across two columns and takes the vertical space; the
            // check box sits below it in row 1.
            tlpMain.BeginLayout()
                .Add(oc, 0, 0)
                .ColSpan(2)
                .FillVertically(100f)
                .FillHorizontally(1, 100F)
                .Add(chkAll, 0, 1)
                .EndLayout();

            Controls.Add(tlpMain);
            Devart.Windows.Forms.Scaling.AutoScale(this, AutoScaleMode.Font);

            this.RefreshStartedHandler = new EventHandler<NodeEventArgs>(OnRefreshStarted);
            this.RefreshCompletedHandler = new EventHandler(OnRefreshCompleted);
            this.RefreshFailedHandler = new EventHandler<HierarchyAsyncErrorEventArgs>(OnRefreshFailed);
            this.CheckAllChanged = new EventHandler(OnSchemaChanged);

            // The check box handler is attached here, but the hierarchy it uses only exists after
            // the first LoadStateInternal.
            chkAll.CheckedChanged += this.CheckAllChanged;
            // The cast requires an ImportWizard; any other IWizard throws InvalidCastException
            // here.
            this.wizard = (ImportWizard)wizard;
        }

        #region IDispose

        /// <summary>
        /// Cleans up anything the page is using.
        /// </summary>
        /// <param name="disposing">A value indicating whether the object is disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Any exception from stopping the refresh is swallowed so the hierarchy and
                    // components still get disposed.
                    oc.StopRefresh(false);
                }
                catch
                {
                }

                // The hierarchy exists only after the first activation; its handlers are detached
                // before it is disposed.
                if (this.hierarchy != null)
                {
                    RemoveHanlers();
                    DF.ObjectExtensions.TryDispose(this.hierarchy);
                }

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the wizard can continue from this page to the next logical page in the wizard
        /// </summary>
        protected override bool CanContinue
        {
            get
            {
                return this.oc.SelectedObjectsCount > 0 && !this.IsBusy;
            }
        }

        #region IsBusy

        private bool IsBusy
        {
            get
            {
                // The page counts as busy exactly while the hierarchy is loading asynchronously.
                return this.hierarchy.IsRefreshing;
            }
        }

        #endregion

        #region SchemaType

        private SchemaType SchemaType
        {
            get
            {
                // Unchecked always gives Normal. Checked gives System for a System connection and
                // Both otherwise, so a Normal connection with the box checked loads Both.
                SchemaType conType = this.wizard.ConnectionSupport.SchemaType;
                if (!chkAll.Checked)
                    return SchemaType.Normal;

                return conType != SchemaType.System ? SchemaType.Both : SchemaType.System;
            }
        }

        #endregion

        #endregion

        #region WizardPage methods

        /// <summary>
        /// Loads the settings that are stored in this page of the wizard and updates the state of the page.
        /// </summary>
        /// <param name="reload"></param>
        protected override void LoadStateInternal(bool reload)
        {
            base.LoadStateInternal(reload);

            if (this.isFirstActivated)
            {
                this.isFirstActivated = false;

                // Any earlier hierarchy loses its handlers before being replaced, so it can no
                // longer update this page.
                if (this.hierarchy != null)
                    RemoveHanlers();

                this.hierarchy = new DbObjectsUI.OracleExportDataConnectionHierarchy(this.wizard.ConnectionSupport);
                this.firstActivated = true;

                this.hierarchy.RefreshStarted += this.RefreshStartedHandler;
                this.hierarchy.Refreshed += this.RefreshCompletedHandler;
                this.hierarchy.AsyncError += this.RefreshFailedHandler;

                // Setting Checked to its current value raises no CheckedChanged, so
                // OnSchemaChanged is called directly in that case. Example: the box starts
                // unchecked and the connection is Normal, so flag is false and the direct call
                // loads the tree. Either branch loads it once.
                bool flag = this.wizard.ConnectionSupport.SchemaType != SchemaType.Normal;
                if (flag == chkAll.Checked)
                    OnSchemaChanged(this.chkAll, null);
                else
                    chkAll.Checked = flag;

            }
        }

        /// <summary>
        /// Saves the state of this page to the underlying wizard. Should be called before moving to the
        /// next page in the wizard.
        /// </summary>
        public override void SaveState()
        {
            base.SaveState();

            // We need this, because we make asynchronous calls to server.
            this.Wizard.SetButtonsState(WizardButtons.All, false);
            try
            {
                // Stopping the refresh waits for it; the finally block re-enables the buttons even
                // if this throws, and UpdateButtons then reapplies Cancel from IsBusy.
                this.oc.StopRefresh(true);
            }
            finally
            {
                this.Wizard.SetButtonsState(WizardButtons.All, true);
                UpdateButtons();
            }

            // The first argument is whether the client version number is below 92060; the selected
            // objects become the wizard's table list.
            this.wizard.TableList = ExportTablePage.GetTableNames(
                this.wizard.ClientVersionNumber < 92060,
                this.wizard.ConnectionSupport.Database, this.oc.SelectedObjects, true);
        }

        /// <summary>
        /// Updates the state of controls on the page.
        /// </summary>
        protected override void UpdateButtons()
        {
            base.UpdateButtons();

            // Cancel is blocked while the hierarchy refreshes; the refresh events call this method
            // again to re-enable it.
            this.Wizard.SetButtonsState(WizardButtons.Cancel, !this.IsBusy);
        }

        #endregion

        private void RemoveHanlers()
        {
            this.hierarchy.RefreshStarted -= this.RefreshStartedHandler;
            this.hierarchy.Refreshed -= this.RefreshCompletedHandler;
            this.hierarchy.AsyncError -= this.RefreshFailedHandler;
        }

        private void OnSchemaChanged(object sender, EventArgs e)
        {
            // A change made during a refresh is refused: the box is flipped back with its handler
            // detached, so the revert does not re-enter this method.
            if (hierarchy.IsRefreshing)
            {
                this.chkAll.CheckedChanged -= this.CheckAllChanged;
                this.chkAll.Checked = !this.chkAll.Checked;
                this.chkAll.CheckedChanged += this.CheckAllChanged;
                return;
            }

            ServiceManager.Wait.Start();
            try
            {
                // The schema type must be set before loading, because it decides which schemas the
                // tree shows.
                hierarchy.SchemaType = this.SchemaType;
                if (this.firstActivated)
                {
                    // The first call binds the tree to the hierarchy. Later calls clear both and
                    // start an asynchronous reload, whose events then toggle the check box and
                    // buttons.
                    this.oc.InitializeTree(this.hierarchy);
                    this.firstActivated = false;
                }
                else
                {
                    oc.ClearObjects();
                    this.hierarchy.ClearHierarchy();
                    this.hierarchy.StartRefresh(null);
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown to the user and not rethrown, so the page stays usable.
                ServiceManager.Messages.ShowError(this.Parent, ex);
            }
            finally
            {
                ServiceManager.Wait.Stop();
            }
        }

        private void OnRefreshStarted(object sender, NodeEventArgs e)
        {
            this.UpdateButtons();
            // The check box stays disabled until the refresh completes or fails, so the schema
            // type cannot change in the middle of a load.
            chkAll.Enabled = false;
        }

        private void OnRefreshCompleted(object sender, EventArgs e)
        {
            this.UpdateButtons();
            chkAll.Enabled = true;
        }

        private void OnRefreshFailed(object sender, AsyncExceptionEventArgs e)
        {
            this.UpdateButtons();
            chkAll.Enabled = true;
        }

        private void OnObjectSelectionChanged(object sender, EventArgs e)
        {
            // A selection change re-evaluates CanContinue, which needs at least one selected
            // object.
            this.UpdateButtons();
        }
    }
}
