/*
 * Supplies command-line usage samples for the dataexport command, using Oracle-specific examples
 * when data export is available.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.Shell;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  [CommandLineProvider("dataexport", Feature = "DataExportCommandLine")]
  internal class OracleDataExportCommandLineProvider : DataExportCommandLineProvider
  {
    public override string GetSamples(
      string providerName,
      string contextName,
      CommandLineOutputFormatType outputFormatType)
    {
      // A non-empty context asks for samples of a sub-context, which the base class produces.
      if (!string.IsNullOrEmpty(contextName))
        return base.GetSamples(providerName, contextName, outputFormatType);
      // Oracle samples appear only for the dataexport provider with the DataExport feature on; any
      // other case falls back to base.
      return providerName == "dataexport" && ServiceManager.Features.IsAvailable("DataExport") ? this.FormatSamples(OracleDataExportImportSR.CmdLineDataExportExamples, outputFormatType) : base.GetSamples(providerName, contextName, outputFormatType);
    }
  }
}
