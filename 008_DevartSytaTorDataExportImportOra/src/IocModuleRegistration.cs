/*
 * Registers the export wizard and the Oracle interval converter provider with the container for
 * the DataExportImportModule feature.
 */
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;
using Devart.SytaTor.Wizards;
using Devart.Shell;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  [IocRegistration(Feature = "DataExportImportModule")]
  internal class IocModuleRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder builder)
    {
      // Keyed by the class name, so callers resolving IWizard by that name get this wizard.
      builder.Register<DataExportWizard, IWizard>(nameof (DataExportWizard));
      builder.Register<OracleIntervalValueConverterProvider, IValueConverterProvider>();
    }
  }
}
