/*
 * Runs the command-line entry points, Program.Main and ConsoleHost.Run, against the database file
 * set up by StandInDatabase, which starts DEPT with rows 10 ACCOUNTING and 20 RESEARCH. Each test
 * checks the exit code and, where it matters, the console text or the rows left in DEPT.
 */
using System.IO;
using Devart.Shell;
using Xunit;

namespace SytaTor.Tests.Sql
{
    public class ExecuteCommandLineTests : StandInDatabase
    {
        [Fact]
        public void ExecuteRunsTheScriptFileIntoTheDatabase()
        {
            string script = WriteScript("INSERT INTO DEPT VALUES (30, 'SALES');\nUPDATE DEPT SET DNAME = 'FINANCE' WHERE DEPTNO = 10;\nCOMMIT;\n");

            // Here the connection value is quoted, while the other tests pass it bare, so both
            // forms are exercised.
            Assert.Equal(ErrorCodes.Success, Program.Main(new[] { "/execute", $"/connection:\"{ConnectionString}\"", "/inputfile:" + script }));
            Assert.Equal(new[] { "10|FINANCE", "20|RESEARCH", "30|SALES" }, Query("SELECT * FROM DEPT ORDER BY DEPTNO"));
        }

        [Fact]
        public void ExecuteOnAMissingInputFileExitsResourceUnavailable()
        {
            Assert.Equal(ErrorCodes.ResourceUnavailable, Program.Main(new[] { "/execute", "/connection:" + ConnectionString, "/inputfile:" + Path.Combine(Dir, "none.sql") }));
        }

        [Fact]
        public void SchemaImportRunsTheScriptInTheSchema_AScriptErrorBreaksTheRunOff()
        {
            string script = WriteScript("INSERT INTO DEPT VALUES (30, 'SALES');\nINSERT INTO NOSUCH VALUES (1);\nINSERT INTO DEPT VALUES (40, 'OPERATIONS');\n");
            var output = new StringWriter();

            Assert.Equal(ErrorCodes.CtrlBreak, ConsoleHost.Run(new[] { "/schemaimport", "/connection:" + ConnectionString, "/schema:HR", "/inputfile:" + script }, output));
            Assert.Contains("Importing the schema HR...", output.ToString());
            Assert.Contains("Error: script.sql(2): ", output.ToString());
            Assert.Equal(new[] { "10", "20", "30" }, Query("SELECT DEPTNO FROM DEPT ORDER BY DEPTNO"));
        }

        [Fact]
        public void CommandLineFaultsExitWithTheirCodes()
        {
            string script = WriteScript("SELECT 1 FROM DUAL;");
            var output = new StringWriter();
            // /output is not accepted by /execute, so the run fails with UsageError and prints the
            // usage, whose options are indented by two spaces.
            Assert.Equal(ErrorCodes.UsageError, ConsoleHost.Run(new[] { "/execute", "/connection:" + ConnectionString, "/inputfile:" + script, "/output:x" }, output));
            Assert.Contains("  /inputfile", output.ToString());
            // The same switch written in another case counts as a duplicate, so switch names are
            // compared without regard to case.
            Assert.Equal(ErrorCodes.IllegalArgumentDuplication, ConsoleHost.Run(new[] { "/execute", "/connection:" + ConnectionString, "/inputfile:" + script, "/INPUTFILE:" + script }, output));
            // /execute without /inputfile fails because one argument requires the other.
            Assert.Equal(ErrorCodes.UnsatisfiedAgrumentDependency, ConsoleHost.Run(new[] { "/execute", "/connection:" + ConnectionString }, output));
            // The base class seeds only the user HR, so a connection as "nobody" is expected to
            // fail with ServerConnectionFail.
            Assert.Equal(ErrorCodes.ServerConnectionFail, ConsoleHost.Run(new[] { "/execute", "/connection:Server=" + File + ";User Id=nobody", "/inputfile:" + script }, output));
        }
    }
}
