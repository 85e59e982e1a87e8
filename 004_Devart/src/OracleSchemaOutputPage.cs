/*
 * Oracle output page for the schema synchronization wizard, built on the shared output page. After
 * the base loads its state, this page hides the execute-to-database choice when the target is a
 * snapshot database. The refresh-after checkbox then follows that choice's visibility. Picking
 * execute-to-database turns on the UseSchemaNamePrefix option before the base handler runs.
 */
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Oracle;

internal class OracleSchemaOutputPage : SchemaSynchronizationOutputPage
{
    public OracleSchemaOutputPage(IWizard wizard)
        : base(wizard)
    {
        InitializeComponent();
        InitializeStrings();
    }

    public override void SaveState()
    {
        base.SaveState();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    protected override void LoadStateInternal(bool initial)
    {
        base.LoadStateInternal(initial);
        // With "&=", these lines can only hide the controls and never show one that the base page
        // hid.
        rbExecuteToDatabase.Visible &= DatabaseSynchronizationWizard.TargetProvider.Type != StorageTypes.SnapshotDatabase;
        chkRefreshAfter.Visible &= rbExecuteToDatabase.Visible;
    }

    protected override void OnExecuteToDatabaseChanged()
    {
        if (rbExecuteToDatabase.Checked)
        {
            // The option is set only when the choice is checked; unchecking it leaves the option
            // unchanged.
            databaseSynchronizationWizard.Options.SetValue("UseSchemaNamePrefix", true);
        }
        base.OnExecuteToDatabaseChanged();
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        chkRefreshAfter.Text = @"&Refresh comparison results after synchronization";
        ResumeLayout(false);
    }

    /// <summary>
    /// Runs after InitializeComponent, so the resource text replaces the literal checkbox text.
    /// </summary>
    private void InitializeStrings()
    {
        chkRefreshAfter.Text = OracleCompareRes.OracleSchemaSynchronizationOutputPage_chkRefreshAfter_Text;
    }
}
