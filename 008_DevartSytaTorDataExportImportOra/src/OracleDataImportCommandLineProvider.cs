/*
 * Customizes the dataimport command line for Oracle: the text of its target-table option and its
 * usage samples.
 */
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DataImport;
using Devart.Shell;

#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  [CommandLineProvider("dataimport", Feature = "DataImportCommandLine")]
  internal class OracleDataImportCommandLineProvider : DataImportCommandLineProvider
  {
    /// <summary>
    /// Overrides the base description of the target-table option with Oracle resource text.
    /// </summary>
    public override string ImportTargetTableDescription
    {
      get
      {
        return OracleDataExportImportSR.CommandLineOptionImportTargetTableName;
      }
    }

    public override string GetSamples(
      string providerName,
      string contextName,
      CommandLineOutputFormatType outputFormatType)
    {
      // Sub-context samples stay with the base class.
      if (!string.IsNullOrEmpty(contextName))
        return base.GetSamples(providerName, contextName, outputFormatType);
      // Oracle examples are formatted only for the dataimport provider when the DataImport feature
      // is available; otherwise base samples are returned.
      return providerName == "dataimport" && ServiceManager.Features.IsAvailable("DataImport") ? this.FormatSamples(OracleDataExportImportSR.CmdLineDataImportExamples, outputFormatType) : base.GetSamples(providerName, contextName, outputFormatType);
    }
  }
}
