using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Repository;
using DocumenterBuilders;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Documenter
{
    /// <summary>
    /// The stand-in's schemas HR and SCOTT (StandInSchemas.sql): HR's tables, keys, indexes, view,
    /// routines, package, trigger, sequence and synonym; SCOTT's table.
    /// </summary>
    public class DocumenterTests : StandInDatabase
    {
        public DocumenterTests()
        {
            // Loaded again for each test, since the constructor runs before each one.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
        }

        private string Document(string format, params string[] options)
        {
            var output = new StringWriter();
            // Extra options go after the fixed ones; the host writes to a StringWriter so its
            // output can be shown when the run fails.
            int code = ConsoleHost.Run(new[] { "/document", "/connection:" + ConnectionString, "/database:HR,SCOTT", "/documentformat:" + format, "/output:doc", "/path:" + Dir }
                .Concat(options).ToArray(), output);
            Assert.True(code == ErrorCodes.Success, output.ToString());
            // The folder for HTML and Markdown; a PDF run writes doc.pdf directly in Dir instead.
            return Path.Combine(Dir, "doc");
        }

        [Fact]
        public void DocumentWritesTheSchemasObjectsAsHtmlMarkdownAndPdf()
        {
            // A newer server's in-memory compression can be one word.
            Query("UPDATE ALL_TABLES SET INMEMORY = 'ENABLED', INMEMORY_COMPRESSION = 'AUTO' WHERE TABLE_NAME = 'DEPARTMENTS'");
            string html = Document("html");
            string employees = System.IO.File.ReadAllText(Path.Combine(html, "Table_HR_EMPLOYEES.html"));
            Assert.Contains("<h1>EMPLOYEES</h1>", employees);
            Assert.Contains("<td>LAST_NAME</td>", employees);
            Assert.Contains("<td>EMP_DEPT_FK</td><td>DEPARTMENT_ID</td>", employees);
            Assert.Contains("<td>Monthly salary of the employee.</td>", employees);
            Assert.Matches("Owner</th><td><a href=\"Database_[^\"]+_HR.html\">HR</a>", employees);
            Assert.Contains("<td>DEPARTMENT_NAME</td>", System.IO.File.ReadAllText(Path.Combine(html, "View_HR_EMP_DETAILS_VIEW.html")));
            Assert.Contains("add_job", System.IO.File.ReadAllText(Path.Combine(html, "Procedure_HR_ADD_JOB.html")));
            Assert.Contains(">hr@" + File + "</a>", System.IO.File.ReadAllText(Path.Combine(html, "index.html")));
            // The SCOTT database page has a varying part between "Database_hr_" and "_SCOTT", so
            // it is found by pattern and Single needs exactly one.
            Assert.Contains("<a href=\"Table_SCOTT_BONUS.html\">BONUS</a>", System.IO.File.ReadAllText(Directory.GetFiles(html, "Database_hr_*_SCOTT.html").Single()));

            // The HTML folder is removed first, since the Markdown run writes to the same "doc"
            // output.
            Directory.Delete(html, true);
            string markdown = System.IO.File.ReadAllText(Path.Combine(Document("markdown"), "Table_HR_DEPARTMENTS.md"));
            Assert.Contains("# DEPARTMENTS", markdown);
            Assert.Contains("| DEPARTMENT_NAME |", markdown);

            Document("pdf");
            // A PDF file starts with "%PDF", so the first characters are enough to tell.
            Assert.StartsWith("%PDF", System.IO.File.ReadAllText(Path.Combine(Dir, "doc.pdf")));
        }

        [Fact]
        public void AnUnknownDocumentFormatExitsWithTheInvalidValueCode()
        {
            var output = new StringWriter();
            // Both /document and /schemaexport turn down an unknown value with the same exit code
            // and message form.
            Assert.Equal(ErrorCodes.InvalidArgumentValue, ConsoleHost.Run(new[] { "/document", "/connection:" + ConnectionString, "/documentformat:word" }, output));
            Assert.Contains("Invalid value of the option /documentformat: word", output.ToString());
            output = new StringWriter();
            Assert.Equal(ErrorCodes.InvalidArgumentValue, ConsoleHost.Run(new[] { "/schemaexport", "/connection:" + ConnectionString, "/errormode:bogus" }, output));
            Assert.Contains("Invalid value of the option /errormode: bogus", output.ToString());
        }

        [Fact]
        public void TheCatalogQueriesFollowThePrivileges_UserForAnOwnedSchema_DbaForADba()
        {
            IServerInformation server = OpenServer();
            // A Normal schema reads sys.all_tables, while an Owned one reads user_tables, whatever
            // the case.
            Assert.Contains("sys.all_tables", CatalogQueryBuilder.BuildQualifiedName("Table", server, SchemaType.Normal, "HR"));
            Assert.Contains("user_tables", CatalogQueryBuilder.BuildQualifiedName("Table", server, SchemaType.Owned, "HR"), StringComparison.OrdinalIgnoreCase);
            Query("INSERT INTO SESSION_ROLES VALUES ('DBA')");
            // After the DBA row is added, a new connection is opened, and an owned schema then
            // reads sys.dba_tables.
            Assert.Contains("sys.dba_tables", CatalogQueryBuilder.BuildQualifiedName("Table", OpenServer(), SchemaType.Owned, "HR"));
        }

        private IServerInformation OpenServer()
        {
            IDataConnection connection = ServiceManager.GetService<IDataConnectionService>().CreateConnection(
                new DataConnectionModel { Name = "hr", Provider = Constants.OracleProviderId, ConnectionString = ConnectionString }, true);
            connection.ConnectionSupport.Open();
            return connection.ConnectionSupport.ServerInformation;
        }

        [Fact]
        public void AFailingReaderIsNotedAndSkippedUnderIgnore_StopsTheSchemaUnderStop()
        {
            // With ALL_SEQUENCES dropped, the sequence reader fails for HR.
            Query("DROP TABLE ALL_SEQUENCES");
            var ignore = new StringWriter();
            // Under ignore the run still ends in Success: the failure is noted in the output and
            // the tables' pages are written.
            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/document", "/connection:" + ConnectionString, "/database:HR", "/errormode:ignore", "/output:ignored", "/path:" + Dir }, ignore));
            Assert.Contains("Sequences could not be read", ignore.ToString());
            Assert.True(System.IO.File.Exists(Path.Combine(Dir, "ignored", "Table_HR_EMPLOYEES.html")));

            var stop = new StringWriter();
            // Under stop the exit code is not checked; the failure is noted and HR's table pages
            // are not written.
            ConsoleHost.Run(new[] { "/document", "/connection:" + ConnectionString, "/database:HR", "/errormode:stop", "/output:stopped", "/path:" + Dir }, stop);
            Assert.Contains("Sequences could not be read", stop.ToString());
            Assert.False(System.IO.File.Exists(Path.Combine(Dir, "stopped", "Table_HR_EMPLOYEES.html")));
        }
    }
}
