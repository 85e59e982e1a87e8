/*
 * Runs the Oracle exp and imp utility wizards against the test database. If ORACLE_HOME is unset,
 * the constructor points it at a utilities home four levels above the test output folder. Export
 * creates the export wizard by reflection from its type name and sets its properties and file
 * names. It then calls the non-public DoExecuteInternal directly, so no wizard page is shown. One
 * test checks the parameter file and result the export writes. The other exports, drops DEPT and
 * imports it back.
 */
using System;
using System.IO;
using System.Reflection;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Wizards.Export;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SchemaTools
{
    /// <summary>
    /// The exp and imp utility wizards' run on the stand-in: the Oracle home is the stand-in's
    /// (stubs/OracleUtilities, built with the tests; .ci/run names it in ORACLE_HOME), whose exp and
    /// imp work on the stand-in server.
    /// </summary>
    public class ExportUtilityTests : StandInDatabase
    {
        public ExportUtilityTests()
        {
            // Environment variables are process-wide, so a value set outside the tests is kept and
            // only an empty one is replaced.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ORACLE_HOME")))
                Environment.SetEnvironmentVariable("ORACLE_HOME", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/OracleUtilities/bin/home")));
        }

        private string Dump => Path.Combine(Dir, "hr.dmp");

        /// <summary>
        /// The export wizard (Database › Export Utility's) on the connection, set to export DEPT's
        /// rows, run as its last page runs it.
        /// </summary>
        private IWizard Export(IDataConnection connection, string parameterFile)
        {
            // The export wizard's type is found by name in ImportWizard's assembly and constructed
            // with the Oracle container.
            var wizard = (IWizard)Activator.CreateInstance(typeof(ImportWizard).Assembly.GetType("Devart.SytaTor.Wizards.Export.OracleExportWizard"),
                ServiceManager.GetContainer(Constants.OracleProviderId));
            wizard.SetProperty("ConnectionSupport", connection.ConnectionSupport);
            wizard.SetProperty("Mode", Modes.Table);
            wizard.SetProperty("ExpName", "DEPT");
            // The flags combine. In the parameter file, the selected ones appear as INDEXES, ROWS,
            // CONSTRAINTS and GRANTS set to Y, and the unselected triggers as TRIGGERS=N.
            wizard.SetProperty("SelParams", Parameters.Rows | Parameters.Indexes | Parameters.Constraints | Parameters.Grants);
            wizard.GetType().GetMethod("SetFileNames").Invoke(wizard, new object[] { Dump, parameterFile });
            Run(wizard);
            return wizard;
        }

        private static void Run(IWizard wizard) =>
            wizard.GetType().GetMethod("DoExecuteInternal", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, null);

        private static object Get(IWizard wizard, string property) => wizard.GetType().GetProperty(property).GetValue(wizard);

        [Fact]
        public void TableModeExportWritesExpsParameterFile()
        {
            string parameterFile = Path.Combine(Dir, "exp.par");
            IWizard wizard = Export(Connect(), parameterFile);

            // USERID has an empty password and the database file as its connect string. LOG goes
            // to exp.log in the temp folder rather than beside the dump.
            Assert.Equal(new[]
            {
                $"USERID='hr/@{File}'", "TABLES=(DEPT)", $"FILE=\"{Dump}\"", $"LOG=\"{Path.Combine(Path.GetTempPath(), "exp.log")}\"",
                "COMPRESS=N", "CONSISTENT=N", "DIRECT=N", "INDEXES=Y", "ROWS=Y", "STATISTICS=NONE", "TRIGGERS=N", "CONSTRAINTS=Y", "GRANTS=Y"
            }, System.IO.File.ReadAllLines(parameterFile));
            Assert.Equal(OracleSR.ExpSuccessCompleteLabel, Get(wizard, "ResultMessage"));
            // DEPT holds two rows, and exp's output reports both.
            Assert.Contains("2 rows exported", (string)Get(wizard, "OutputText"));
        }

        [Fact]
        public void ImportLoadsWhatExportDumped()
        {
            IDataConnection connection = Connect();
            Export(connection, Path.Combine(Dir, "exp.par"));
            // Dropping the table means the import must create it again from the dump.
            Query("DROP TABLE DEPT");

            var wizard = new ImportWizard(ServiceManager.GetContainer(Constants.OracleProviderId));
            wizard.SetProperty("ConnectionSupport", connection.ConnectionSupport);
            // Importing into the same user that exported.
            wizard.FromUser = wizard.ToUser = "HR";
            wizard.Options = Parameters.Rows | Parameters.Indexes | Parameters.Constraints | Parameters.Grants;
            // The third path is left empty.
            wizard.SetPaths(Dump, Path.Combine(Dir, "imp.par"), string.Empty);
            Run(wizard);

            Assert.Equal(OracleSR.ImpSuccessCompleteLabel, wizard.ExecutionMessage);
            // Both rows are back with their values.
            Assert.Equal(new[] { "10|ACCOUNTING", "20|RESEARCH" }, Query("SELECT DEPTNO, DNAME FROM DEPT ORDER BY DEPTNO"));
        }
    }
}
