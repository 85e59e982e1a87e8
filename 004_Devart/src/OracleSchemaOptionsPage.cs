/*
 * Oracle schema synchronization options page; it only supplies "OracleSchemaSynchronization" as
 * the id for the options the base page handles.
 */
using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

internal class OracleSchemaOptionsPage : DatabaseSynchronizationOptionsPage<SchemaComparisonObject>
{
    public OracleSchemaOptionsPage(IWizard wizard)
        : base(wizard)
    {
    }

    protected override string OptionsId
    {
        get { return "OracleSchemaSynchronization"; }
    }
}
