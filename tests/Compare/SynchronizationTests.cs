/*
 * Checks the script that turns a changed copy of a database file back into its source. The copy
 * may differ in dictionary rows or in table rows. The constructor loads the schema script into the
 * default file and only then copies it, so source and target start equal and each test changes the
 * target alone. Prepare wires a comparison to both files under the same owner and maps HR to HR.
 * The tests then compare and build the synchronization script from that comparison, and the data
 * test also executes it against the copy.
 */
using System;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Compare
{
    /// <summary>
    /// The synchronization scripts of the stand-in's schema HR (StandInSchemas.sql) and a copy of
    /// it: DDL for a copy without the table DEPARTMENTS, the view EMP_DETAILS_VIEW and the column
    /// EMPLOYEES.SALARY, with EMPLOYEES.LAST_NAME longer; DML for a copy of EMPLOYEES with a row
    /// missing, one more and one changed.
    /// </summary>
    public class SynchronizationTests : StandInDatabase
    {
        /// <summary>
        /// Services registered for the provider id; the comparisons are resolved from it and it is
        /// handed to both synchronizations.
        /// </summary>
        private readonly IIocContainer container;
        private readonly string target;

        public SynchronizationTests()
        {
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
            container = ServiceManager.GetContainer(Constants.OracleProviderId);
            target = Path.Combine(Dir, "target.db");
            System.IO.File.Copy(File, target);
        }

        /// <summary>
        /// Opens the given database file as user hr, names the connection after the file, and hands
        /// back only its ConnectionSupport for the metadata providers.
        /// </summary>
        private IDataConnectionSupport Connect(string file) => ServiceManager.GetService<IDataConnectionService>().CreateConnection(
            new DataConnectionModel { Name = Path.GetFileName(file), Provider = Constants.OracleProviderId, ConnectionString = $"Server={file};User Id=hr" }, true).ConnectionSupport;

        /// <summary>
        /// Generic so the caller keeps the concrete comparison type, which the data test needs for
        /// DescribeObjects and Result; the same instance comes back with the default file as source
        /// and the copy as target.
        /// </summary>
        private T Prepare<T>(T comparison) where T : DatabaseComparison
        {
            comparison.SourceProvider = new OracleDatabaseMetadataProvider("HR", Connect(File));
            comparison.TargetProvider = new OracleDatabaseMetadataProvider("HR", Connect(target));
            OracleComparisonUtils.CreateSchemaMapping("HR", "HR", comparison.SchemaMapping);
            return comparison;
        }

        [Fact]
        public void TheSchemaScriptCreatesTheTableAndViewAndAltersTheColumns()
        {
            // The copy loses DEPARTMENTS, EMP_DETAILS_VIEW and its SALARY column, and LAST_NAME is
            // widened to 50, so the script must create both objects, add SALARY back and narrow
            // LAST_NAME to the source's 25.
            Query(@"DELETE FROM ALL_OBJECTS WHERE OWNER = 'HR' AND OBJECT_NAME IN ('DEPARTMENTS', 'EMP_DETAILS_VIEW');
                DELETE FROM ALL_TAB_COLS WHERE TABLE_NAME = 'EMPLOYEES' AND COLUMN_NAME = 'SALARY';
                UPDATE ALL_TAB_COLS SET DATA_LENGTH = 50, CHAR_LENGTH = 50 WHERE TABLE_NAME = 'EMPLOYEES' AND COLUMN_NAME = 'LAST_NAME';", target);
            // The cast fixes T as DatabaseComparison, which Prepare's constraint needs, since
            // Resolve hands back the interface.
            var comparison = Prepare((DatabaseComparison)container.Resolve<ISchemaComparison>());
            comparison.Compare();

            string script = new OracleSchemaSynchronization(comparison, container).BuildScript();

            // The CREATE checks allow optional quotes, schema prefix, OR REPLACE and FORCE; the
            // ALTER checks need the exact text.
            Assert.Matches(@"CREATE TABLE (""?HR""?\.)?""?DEPARTMENTS""?", script);
            Assert.Matches(@"CREATE (OR REPLACE )?(FORCE )?VIEW (""?HR""?\.)?""?EMP_DETAILS_VIEW""?", script);
            Assert.Contains(@"ALTER TABLE ""HR"".""EMPLOYEES"" ADD (""SALARY"" NUMBER(8,2));", script);
            Assert.Contains(@"ALTER TABLE ""HR"".""EMPLOYEES"" MODIFY (""LAST_NAME"" VARCHAR2(25));", script);
            // Compares first mentions, so the table must come before the view; IndexOf would give
            // -1 for a missing name, but the matches above make both present.
            Assert.True(script.IndexOf("DEPARTMENTS", StringComparison.Ordinal) < script.IndexOf("EMP_DETAILS_VIEW", StringComparison.Ordinal), script);
            Assert.DoesNotContain("EMPLOYEES_SEQ", script);
        }

        [Fact]
        public void RowsInsertedDeletedAndChangedGiveTheirDmlAndExecuteMakesTheTargetLikeTheSource()
        {
            // On the copy, row 104 is removed, row 300 is added (the doubled quote puts O'Neil's
            // apostrophe in the literal) and 202's SALARY is set to 7000.
            Query(@"DELETE FROM EMPLOYEES WHERE EMPLOYEE_ID = 104;
                INSERT INTO EMPLOYEES (EMPLOYEE_ID, LAST_NAME, SALARY, DEPARTMENT_ID) VALUES (300, 'O''Neil', 1000, 10);
                UPDATE EMPLOYEES SET SALARY = 7000 WHERE EMPLOYEE_ID = 202;", target);
            var comparison = Prepare(new OracleDataComparison(container));
            // Objects are described before Compare so every table but EMPLOYEES can be excluded,
            // leaving only its differences in the script.
            comparison.DescribeObjects();
            foreach (DataComparisonObject other in comparison.Result.ComparisonObjects.Cast<DataComparisonObject>().Where(o => o.Name != "EMPLOYEES"))
            {
                other.Include = false;
            }
            comparison.Compare();
            var synchronization = new OracleDataSynchronization(comparison, container);

            // Blank lines and lines starting with -- are dropped, leaving one statement per line.
            string[] dml = synchronization.BuildScript().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("--")).ToArray();

            // The extra row is deleted, the changed row is set back to the source's 6000 and the
            // missing row is inserted, then COMMIT.
            Assert.Equal(new[]
            {
                @"DELETE FROM ""HR"".""EMPLOYEES"" WHERE ""EMPLOYEE_ID"" = 300;",
                @"UPDATE ""HR"".""EMPLOYEES"" SET ""SALARY"" = 6000 WHERE ""EMPLOYEE_ID"" = 202;",
                @"INSERT INTO ""HR"".""EMPLOYEES"" (""EMPLOYEE_ID"", ""LAST_NAME"", ""SALARY"", ""DEPARTMENT_ID"") VALUES (104, 'Ernst', 6000, 60);",
                "COMMIT;"
            }, dml);
            synchronization.Execute();
            // After Execute, the copy's EMPLOYEES must read the same as the source's, row by row
            // in key order.
            Assert.Equal(Query("SELECT * FROM EMPLOYEES ORDER BY EMPLOYEE_ID"), Query("SELECT * FROM EMPLOYEES ORDER BY EMPLOYEE_ID", target));
        }
    }
}
