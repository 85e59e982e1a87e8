/*
 * Runs the command-line host on the test database. It executes setup scripts through /execute,
 * exports and imports a table with interval columns, and checks the exit codes of wrong export
 * options.
 */
using System.IO;
using Devart.Shell;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.DataExportImport
{
    public class DataExportImportTests : StandInDatabase
    {
        /// <summary>
        /// Writes the SQL to setup.sql in Dir and executes it through the host; the test fails
        /// unless the exit code is Success.
        /// </summary>
        private string Run(string sql)
        {
            string script = Path.Combine(Dir, "setup.sql");
            System.IO.File.WriteAllText(script, sql);
            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/execute", "/connection:" + ConnectionString, "/inputfile:" + script }, new StringWriter()));
            return script;
        }

        [Fact]
        public void ExportWritesTheRows_ImportRestoresThemIntoAnEmptyTable()
        {
            // LEAVES2 keeps the default interval precisions, so the import must fit values
            // exported from LEAVES's DAY(2) TO SECOND(6) and YEAR(2) TO MONTH columns.
            Run("CREATE TABLE LEAVES (ID NUMBER, NAME VARCHAR2(20), TAKEN INTERVAL DAY(2) TO SECOND(6), TERM INTERVAL YEAR(2) TO MONTH);\n"
                + "CREATE TABLE LEAVES2 (ID NUMBER, NAME VARCHAR2(20), TAKEN INTERVAL DAY TO SECOND, TERM INTERVAL YEAR TO MONTH);\n"
                + "INSERT INTO LEAVES VALUES (1, 'Smith, J.', '+01 02:03:04.500000', '+01-02');\nINSERT INTO LEAVES VALUES (2, NULL, '-00 00:30:00.000000', '+00-11');\n");
            string file = Path.Combine(Dir, "leaves.csv");
            var output = new StringWriter();

            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/dataexport", "/connection:" + ConnectionString, "/table:LEAVES", "/outputfile:" + file }, output));
            // The name with a comma is quoted, the NULL name becomes an empty field, and intervals
            // keep their sign and fractional seconds.
            Assert.Equal(new[] { "ID,NAME,TAKEN,TERM", "1,\"Smith, J.\",+01 02:03:04.500000,+01-02", "2,,-00 00:30:00.000000,+00-11" }, System.IO.File.ReadAllLines(file));

            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/dataimport", "/connection:" + ConnectionString, "/table:LEAVES2", "/inputfile:" + file }, output));
            Assert.Equal(Query("SELECT * FROM LEAVES ORDER BY ID"), Query("SELECT * FROM LEAVES2 ORDER BY ID"));
            Assert.Contains("2 rows imported into LEAVES2", output.ToString());
        }

        [Fact]
        public void DataExportWithAWrongOptionExitsWithItsErrorCode()
        {
            var output = new StringWriter();
            // An unknown format gives UsageError and prints the usage, which lists /outputfile;
            // leaving out /table gives UnsatisfiedAgrumentDependency.
            Assert.Equal(ErrorCodes.UsageError, ConsoleHost.Run(new[] { "/dataexport", "/connection:" + ConnectionString, "/table:DEPT", "/outputfile:x.csv", "/format:xls" }, output));
            Assert.Contains("  /outputfile", output.ToString());
            Assert.Equal(ErrorCodes.UnsatisfiedAgrumentDependency, ConsoleHost.Run(new[] { "/dataexport", "/connection:" + ConnectionString, "/outputfile:x.csv" }, output));
        }
    }
}
