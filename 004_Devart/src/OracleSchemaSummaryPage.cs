/*
 * Oracle summary page built on the shared schema summary page; its constructor also asks the shell
 * image list for index 1406.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.Wizards;

internal class OracleSchemaSummaryPage : SchemaSynchronizationSummaryPage
{
    public OracleSchemaSummaryPage(IWizard wizard)
        : base(wizard)
    {
        ServiceManager.Images.GetImageIndex(1406);
    }
}
