/*
 * Oracle schema synchronization wizard built on the shared SchemaSynchronizationWizard. It sets
 * the wizard's name and allows saving to the command line only when the "SchemaComparerCmd"
 * feature is available. It also supplies the Oracle page types for each wizard step.
 */
using System;
using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

namespace Devart.SytaTor.Compare.Wizards
{
    public class OracleSchemaSynchronizationWizard : SchemaSynchronizationWizard
    {
	    public OracleSchemaSynchronizationWizard(IIocContainer container) 
		    : base(container)
	    {
		    Name = "SchemaSynchronizationWizard";
	    }

	    protected override bool AllowSaveToCommandLine => ServiceManager.Features.IsAvailable("SchemaComparerCmd");
	    /// <summary>
	    /// The general step and the options step both use OracleSchemaOptionsPage.
	    /// </summary>
	    protected override Type GeneralPageType { get { return typeof(OracleSchemaOptionsPage); } }
	    protected override Type OutputPageType { get { return typeof(OracleSchemaOutputPage); } }
	    protected override Type OptionsPageType { get { return typeof(OracleSchemaOptionsPage); } }
	    protected override Type SummaryPageType { get { return typeof(OracleSchemaSummaryPage); } }
    }
}
