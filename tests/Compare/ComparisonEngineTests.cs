/*
 * Runs the comparison engine without any UI. The Oracle provider's IoC container resolves an
 * ISchemaComparison; the test gives it source and target metadata providers and a schema mapping,
 * then calls Compare and reads the result's objects by state. Connect opens a database file as
 * user hr through the shell's connection service. States reduces the result to a sorted string of
 * the objects that are not equal, so a whole comparison is checked in one assertion.
 */
using System;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Snapshot;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Compare
{
    /// <summary>
    /// The schema comparison of the stand-in's schema HR (StandInSchemas.sql) with a copy of it
    /// that lacks the table DEPARTMENTS and the view EMP_DETAILS_VIEW and has EMPLOYEES.LAST_NAME
    /// longer; the snapshot of HR (OracleDataSourceExport) compared with HR, and a file that is no
    /// snapshot.
    /// </summary>
    public class ComparisonEngineTests : StandInDatabase
    {
        private readonly IIocContainer container;

        public ComparisonEngineTests()
        {
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
            // All engine objects in these tests come from the Oracle provider's container,
            // including the export that writes the snapshot.
            container = ServiceManager.GetContainer(Constants.OracleProviderId);
        }

        private IDataConnectionSupport Connect(string file) => ServiceManager.GetService<IDataConnectionService>().CreateConnection(
            new DataConnectionModel { Name = Path.GetFileName(file), Provider = Constants.OracleProviderId, ConnectionString = $"Server={file};User Id=hr" }, true).ConnectionSupport;

        /// <summary>
        /// Sorting is ordinal, so EMPLOYEES ('L', 0x4C) comes before EMP_DETAILS_VIEW ('_', 0x5F),
        /// giving the order DEPARTMENTS, EMPLOYEES, EMP_DETAILS_VIEW in the expected string.
        /// </summary>
        private static string States(ISchemaComparison comparison) => string.Join(", ", comparison.Result.ComparisonObjects
            .Where(o => o.State != ComparisonState.Equal).OrderBy(o => o.Name, StringComparer.Ordinal).Select(o => o.ObjectType + " " + o.Name + ": " + o.State));

        [Fact]
        public void TwoSchemasCompareByTheirTableColumnAndView()
        {
            string target = Path.Combine(Dir, "target.db");
            System.IO.File.Copy(File, target);
            // The target loses the table and the view, and its LAST_NAME is widened from 25 to 50.
            Query(@"DELETE FROM ALL_OBJECTS WHERE OWNER = 'HR' AND OBJECT_NAME IN ('DEPARTMENTS', 'EMP_DETAILS_VIEW');
                UPDATE ALL_TAB_COLS SET DATA_LENGTH = 50, CHAR_LENGTH = 50 WHERE TABLE_NAME = 'EMPLOYEES' AND COLUMN_NAME = 'LAST_NAME';", target);
            var comparison = container.Resolve<ISchemaComparison>();
            comparison.SourceProvider = new OracleDatabaseMetadataProvider("HR", Connect(File));
            comparison.TargetProvider = new OracleDatabaseMetadataProvider("HR", Connect(target));
            // The default schemas are set between describing and mapping. The first assertion
            // after Compare checks that HR to HR is then the only included pair.
            comparison.SchemaMapping.DescribeSchemas(false);
            comparison.SchemaMapping.MappingData.SourceDefaultSchema = comparison.SchemaMapping.MappingData.TargetDefaultSchema = "HR";
            comparison.SchemaMapping.MapSchemas(false);

            comparison.Compare();

            Assert.Equal(new[] { "HR>HR" }, comparison.SchemaMapping.Items.Where(i => i.Included).Select(i => i.SourceSchema + ">" + i.TargetSchema));
            Assert.Equal("Table DEPARTMENTS: OnlyInSource, Table EMPLOYEES: Different, View EMP_DETAILS_VIEW: OnlyInSource", States(comparison));
            var employees = (SchemaComparisonObject)comparison.Result.ComparisonObjects.Single(o => o.Name == "EMPLOYEES");
            Assert.Contains("LAST_NAME VARCHAR2(25)", employees.SourceDdl);
            Assert.Contains("LAST_NAME VARCHAR2(50)", employees.TargetDdl);
            Assert.Contains(comparison.Result.ComparisonObjects, o => o.Name == "EMPLOYEES_SEQ" && o.State == ComparisonState.Equal);
        }

        [Fact]
        public void ASnapshotWrittenAndReadBackComparesEqualToItsSource()
        {
            string snapshot = Path.Combine(Dir, "hr.snap");
            IDataConnectionSupport connection = Connect(File);
            // Writes a compressed snapshot of HR from the same connection that the comparison
            // below uses as its source.
            container.Resolve<DataSourceExport>(container, new DataSourceExportModel { Connection = connection, Database = "HR", DestinationPath = snapshot, CompressSnapshot = true }).Export();

            var comparison = container.Resolve<ISchemaComparison>();
            comparison.SourceProvider = new OracleDatabaseMetadataProvider("HR", connection);
            comparison.TargetProvider = new OracleSnapshotMetadataProvider(container, snapshot);
            // Builds the HR to HR mapping in one call, in place of the describe, set-defaults and
            // map steps of the test above.
            Devart.SytaTor.Compare.Oracle.OracleComparisonUtils.CreateSchemaMapping("HR", "HR", comparison.SchemaMapping);
            comparison.Compare();

            // An empty string means no object differs between the database and its snapshot.
            Assert.Equal(string.Empty, States(comparison));
            Assert.Contains(comparison.Result.ComparisonObjects, o => o.Name == "EMPLOYEES" && o.ObjectType == "Table");
            Assert.Contains(comparison.Result.ComparisonObjects, o => o.Name == "PAY" && o.ObjectType == "Package");
            // The snapshot must hold HR as its only schema.
            Assert.Equal(new[] { "HR" }, comparison.TargetProvider.GetSchemas());
            // A file that is no snapshot (the database's) is told as such.
            Assert.Throws<InvalidSnapshotException>(() => new OracleSnapshotMetadataProvider(container, File).Open());
        }
    }
}
