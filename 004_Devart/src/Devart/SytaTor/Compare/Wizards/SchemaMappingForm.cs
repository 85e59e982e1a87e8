/*
 * Dialog for editing how source schemas map to target schemas. A caller builds it with a container
 * and must call Initialize before showing it. Initialize hooks the mapping's describe events,
 * fills the mapping control and, when asked, refreshes the mapping. When describing succeeds, the
 * handler picks default schemas for both sides, maps the schemas and reloads the control; on
 * failure it reports the error and reloads. Pressing OK commits the control's edits before the
 * caller reads SchemaMapping.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell.Common.AsyncOperation;
using Devart.Shell.Common.Utils;
using Devart.Shell.Controls;
using Devart.Shell;
using Devart.SytaTor.Controls;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Compare.Oracle;

namespace Devart.SytaTor.Compare.Wizards
{
	public class SchemaMappingForm : SizeableDialog
	{
	    #region private members

	    private IIocContainer _container;

        // controls
 	    private SourceTargetPanelLarge sourceTargetPanel;
		private SourceTargetPanelLargePresenter _sourceTargetPanelLargePresenter;
		private SimpleButton btOk;
		private SimpleButton btCancel;
		private Panel pnMappingControl;
		private TableLayoutPanel pnButtons;
        private SchemaMappingControl mappingControl;

        #endregion

		public SchemaMappingForm(IIocContainer container)
		{
            _container = container;
		    ProviderSpecifics = container.Resolve<CompareProviderSpecifics>();

            InitializeComponent();
            InitializeStrings();
		}

	    private IStorageComparison _comparison;
		private CompareProviderSpecifics _providerSpecifics;

		public ISchemaMapping SchemaMapping { get; private set; }

		protected CompareProviderSpecifics ProviderSpecifics
		{
			get => _providerSpecifics;

			private set => _providerSpecifics = value;
		}

	    /// <summary>
	    /// Must run before ShowDialog, because the presenter and both describe handlers rely on the
	    /// comparison and mapping stored here.
	    /// </summary>
	    public void Initialize(IStorageComparison comparison, ISchemaMapping schemaMapping, bool needRemap)
	    {
		    SchemaMapping = schemaMapping;
		    _comparison = comparison;

		    _sourceTargetPanelLargePresenter.Initialize(comparison, ProviderSpecifics);

		    schemaMapping.DescribeSucceeded += schemaMapping_DescribeSucceeded;
		    schemaMapping.DescribeFailed += schemaMapping_DescribeFailed;
		    mappingControl.LoadMapping(schemaMapping, comparison.Options);
		    // When needRemap is false, the loaded mapping is shown without being refreshed.
		    if(needRemap)
		    {
			    mappingControl.RefreshMapping();
		    }
	    }

		private void schemaMapping_DescribeSucceeded(object sender, EventArgs e)
		{
			// A cancelled describe leaves the mapping and the control untouched; the sender must
			// be an AsyncOperation or the cast throws.
			if(((AsyncOperation)sender).CancelRequested)
				return;

			var sourceDefaultSchema = GetSelectedSchema(_comparison.SourceProvider); 
			var targetDefaultSchema = GetSelectedSchema(_comparison.TargetProvider);
			// Defaults are kept only when neither side is SYS or SYSTEM; for example, source "SYS"
			// and target "HR" clears both defaults to empty.
			if (!IsSystemSchema(sourceDefaultSchema) && !IsSystemSchema(targetDefaultSchema))
			{
				SchemaMapping.MappingData.SourceDefaultSchema = sourceDefaultSchema;
				SchemaMapping.MappingData.TargetDefaultSchema = targetDefaultSchema;
			}
			else
			{
				SchemaMapping.MappingData.SourceDefaultSchema = SchemaMapping.MappingData.TargetDefaultSchema = string.Empty;
			}
			// Mapping runs after the defaults are set so that it can use them, and the control is
			// then reloaded to show the result.
			SchemaMapping.MapSchemas(true);
			mappingControl.LoadMapping(SchemaMapping, _comparison.Options);
			mappingControl.ResetHideSystemSchemasIfEmpty();
		}

        /// <summary>
        /// The comparison uses the invariant culture and ignores case, so "sys" counts as a system
        /// schema, while null matches neither name.
        /// </summary>
        private static bool IsSystemSchema(string schema)
        {
            return String.Compare(schema, SchemaSys, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                   String.Compare(schema, SchemaSystem, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

		/// <summary>
		/// A live database falls back to the connection's database name when SchemaName is empty;
		/// snapshot and versioned snapshot providers give their SchemaName; any other type gives an
		/// empty string.
		/// </summary>
		private static string GetSelectedSchema(IMetadataProvider provider)
		{
			if (provider.Type == StorageTypes.Database)
			{
				var dbProvider = (DatabaseMetadataProvider)provider;
				return !String.IsNullOrEmpty(dbProvider.SchemaName) ? dbProvider.SchemaName : dbProvider.ConnectionSupport.Database;
			}

		    if (provider.Type == StorageTypes.SnapshotDatabase)
		        return ((SnapshotMetadataProvider)provider).SchemaName;
		    return provider.Type == StorageTypes.VersionedSnapshotDatabase ? ((VersionedSnapshotMetadataProvider)provider).SchemaName : String.Empty;
		}

	    /// <summary>
	    /// The error is traced and shown only when an exception is present, but the control is
	    /// reloaded in either case.
	    /// </summary>
	    private void schemaMapping_DescribeFailed(object sender, ErrorEventArgs e)
	    {
		    var exception = e.GetException();
		    if (exception != null)
		    {
			    ServiceManager.TraceException(this, exception);
			    ServiceManager.Messages.ShowError(ServiceManager.MainWindow, exception);
		    }
		    mappingControl.LoadMapping(SchemaMapping, _comparison.Options);
	    }

		protected override void Dispose(bool disposing)
		{
			// The handlers are detached only if Initialize has run and assigned SchemaMapping.
			if (disposing && SchemaMapping != null)
			{
				SchemaMapping.DescribeSucceeded -= schemaMapping_DescribeSucceeded;
				SchemaMapping.DescribeFailed -= schemaMapping_DescribeFailed;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Keeps the width and fits the height so that the client area ends at the OK button's
		/// bottom margin.
		/// </summary>
		protected override void AdjustControls()
		{
			SuspendLayout();
			try
			{
				ClientSize = new Size(ClientSize.Width, btOk.Location.Y + btOk.Margin.Top + btOk.Height +
				                                        btOk.Margin.Bottom);
			}
			finally
			{
				ResumeLayout();
			}
		}

		private void InitializeComponent()
		{
			this.btOk = new SimpleButton();
			this.btCancel = new SimpleButton();
			this.sourceTargetPanel = new SourceTargetPanelLarge();
			this.pnMappingControl = new Panel();
			this.pnButtons = new TableLayoutPanel();
			this.mappingControl = new SchemaMappingControl();
			this._sourceTargetPanelLargePresenter = new SourceTargetPanelLargePresenter(this.sourceTargetPanel);
			this.pnButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btOk.DialogResult = DialogResult.OK;
			this.btOk.Location = new Point(220, 0);
			this.btOk.Margin = new Padding(0, 0, 8, 0);
			this.btOk.Name = "btOk";
			this.btOk.Size = new Size(75, 25);
			this.btOk.TabIndex = 2;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			this.btOk.Text = @"&OK";
			// 
			// btCancel
			// 
			this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Location = new Point(303, 0);
			this.btCancel.Margin = new Padding(0, 0, 8, 0);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new Size(75, 25);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = @"&Cancel";
			// 
			// sourceTargetPanel
			// 
			this.sourceTargetPanel.Dock = DockStyle.Top;
			this.sourceTargetPanel.Location = new Point(0, 0);
			this.sourceTargetPanel.Margin = new Padding(0);
			this.sourceTargetPanel.Name = "sourceTargetPanel";
			this.sourceTargetPanel.Size = new Size(386, 88);
			this.sourceTargetPanel.TabIndex = 0;
			// 
			// mappingControl
			// 
			mappingControl.Dock = DockStyle.Fill;
			mappingControl.TabIndex = 0;
			// 
			// pnMappingControl
			// 
			this.pnMappingControl.Dock = DockStyle.Fill;
			this.pnMappingControl.Location = new Point(0, 88);
			this.pnMappingControl.Name = "pnMappingControl";
			this.pnMappingControl.Padding = new Padding(8);
			this.pnMappingControl.Size = new Size(386, 268);
			this.pnMappingControl.TabIndex = 4;
			this.pnMappingControl.Controls.Add(mappingControl);
			// 
			// pnButtons
			// 
			this.pnButtons.AutoSize = true;
			this.pnButtons.ColumnCount = 3;
			this.pnButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.pnButtons.ColumnStyles.Add(new ColumnStyle());
			this.pnButtons.ColumnStyles.Add(new ColumnStyle());

			this.pnButtons.Controls.Add(this.btOk, 1, 0);
			this.pnButtons.Controls.Add(this.btCancel, 2, 0);
			this.pnButtons.Dock = DockStyle.Bottom;
			this.pnButtons.Location = new Point(0, 356);
			this.pnButtons.Name = "pnButtons";
			this.pnButtons.RowCount = 1;
			this.pnButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

			this.pnButtons.Size = new Size(386, 25);
			this.pnButtons.TabIndex = 5;
			// 
			// MappingOwnersForm
			// 
			this.AcceptButton = this.btOk;
			this.CancelButton = this.btCancel;
			this.ClientSize = new Size(600, 450);
			this.Controls.Add(this.pnMappingControl);

            this.Controls.Add(this.pnButtons);
			this.Controls.Add(this.sourceTargetPanel);

			this.MinimumSize = new Size(400, 440);
			this.Name = "MappingOwnersForm";
			this.Padding = new Padding(0, 8, 0, 8);
			this.Text = @"Schemas Mapping";

            this.pnButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
				
            LayoutInfo = LayoutInfo.Horizontal;
		}

		/// <summary>
		/// Runs after InitializeComponent, so the resource strings replace the literal texts set
		/// there.
		/// </summary>
		private void InitializeStrings()
		{
			Text = OracleCompareRes.SchemaMappingForm_this_Text;
			btOk.Text = OracleCompareRes.SchemaMappingForm_btOk_Text;
			btCancel.Text = OracleCompareRes.SchemaMappingForm_btCancel_Text;
		}

		/// <summary>
		/// Runs before ShowDialog returns OK to the caller, so the control's changes are committed
		/// before the mapping is read.
		/// </summary>
		private void btOk_Click(object sender, EventArgs e)
		{
            mappingControl.AcceptChanges2();
		}

		private const String SchemaSys = "SYS";
		private const String SchemaSystem = "SYSTEM";
	}
}
