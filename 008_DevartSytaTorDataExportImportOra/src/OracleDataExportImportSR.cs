/*
 * Holds the fixed command-line help and option texts of the Oracle data export and import layer.
 * The examples show a connection string with the password masked.
 */
#nullable disable
namespace Devart.SytaTor.DataExportImport.Oracle
{
  /// <summary>
  /// Texts of the Oracle layer of data export and import.
  /// </summary>
  internal static class OracleDataExportImportSR
  {
    /// <summary>
    /// The first example exports a whole table; the second exports the rows of a query. Each writes
    /// a CSV output file.
    /// </summary>
    public static string CmdLineDataExportExamples => "Examples:\n  /dataexport /connection:\"User Id=hr;Password=***;Server=orcl\" /table:EMPLOYEES /outputfile:employees.csv\n  /dataexport /connection:\"User Id=hr;Password=***;Server=orcl\" /query:\"SELECT * FROM EMPLOYEES WHERE DEPARTMENT_ID = 10\" /outputfile:dept10.csv";

    public static string CmdLineDataImportExamples => "Examples:\n  /dataimport /connection:\"User Id=hr;Password=***;Server=orcl\" /table:EMPLOYEES /inputfile:employees.csv";

    /// <summary>
    /// The name must be given as the schema stores it, as in the EMPLOYEES example.
    /// </summary>
    public static string CommandLineOptionImportTargetTableName => "The Oracle table the rows are inserted into (its name as the schema stores it, e.g. EMPLOYEES)";
  }
}
