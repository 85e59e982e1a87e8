/*
 * Runs the console's schema export and import end to end against SQLite files. The constructor
 * loads the HR schema's script into the class's database. An export then writes that schema's DDL
 * and data either to a script or to a password-protected zip. An import replays the archive into a
 * second, nearly empty database, and the two databases' tables are compared row by row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Devart.Shell;
using ICSharpCode.SharpZipLib.Zip;
using Mono.Data.Sqlite;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SchemaTools
{
    /// <summary>
    /// The console's /schemaexport and /schemaimport on the stand-in's schema HR (StandInSchemas.sql).
    /// </summary>
    public class SchemaToolsCommandLineTests : StandInDatabase
    {
        public SchemaToolsCommandLineTests()
        {
            // The script sits in the build output's Documenter folder and runs before each test,
            // since xUnit constructs the class once per test.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
        }

        [Fact]
        public void SchemaExportWritesTheSchemasScript()
        {
            string script = Path.Combine(Dir, "hr.sql");
            var output = new StringWriter();

            // Progress messages go to the writer passed last, so they can be checked as text.
            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/schemaexport", "/connection:" + ConnectionString, "/schema:HR", "/outputfile:" + script }, output));
            Assert.Contains("Exporting the schema HR...", output.ToString());
            string text = System.IO.File.ReadAllText(script);
            Assert.Contains("CREATE TABLE HR.DEPARTMENTS (", text);
            Assert.Contains("INSERT INTO HR.DEPARTMENTS", text);
        }

        [Fact]
        public void SchemaImportRunsTheExportFromItsPasswordProtectedZip()
        {
            string archive = Path.Combine(Dir, "hr.zip");
            // With a .zip output file and a password, the script is stored inside the archive
            // under the name hr.sql.
            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/schemaexport", "/connection:" + ConnectionString, "/schema:HR", "/outputfile:" + archive, "/password:secret" }, new StringWriter()));
            using (var zip = new ZipFile(archive))
            {
                ZipEntry entry = zip.GetEntry("hr.sql");
                Assert.True(entry.IsCrypted);
                // Reading the entry without a password throws, which shows the content is
                // encrypted and not only flagged as such.
                Assert.Throws<ZipException>(() => zip.GetInputStream(entry).ReadByte());
            }

            string empty = Path.Combine(Dir, "empty.db");
            // The second database gets only the dictionary tables plus an ALL_USERS row, so the HR
            // schema exists but holds no tables before the import.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OracleDictionary.sql")) + "INSERT INTO ALL_USERS VALUES ('HR');", empty);
            string connection = $"/connection:Server={empty};User Id=hr";
            // A wrong archive password must end with InvalidArgumentValue before the right one is
            // tried against the same file.
            Assert.Equal(ErrorCodes.InvalidArgumentValue, ConsoleHost.Run(new[] { "/schemaimport", connection, "/schema:HR", "/inputfile:" + archive, "/zippassword:wrong" }, new StringWriter()));
            Assert.Equal(ErrorCodes.Success, ConsoleHost.Run(new[] { "/schemaimport", connection, "/schema:HR", "/inputfile:" + archive, "/zippassword:secret" }, new StringWriter()));
            // ORDER BY 1 fixes the row order, so both result sets compare equal only if every row
            // was carried over.
            Assert.Equal(Query("SELECT * FROM DEPARTMENTS ORDER BY 1"), Query("SELECT * FROM DEPARTMENTS ORDER BY 1", empty));
            Assert.Equal(Query("SELECT * FROM EMPLOYEES ORDER BY 1"), Query("SELECT * FROM EMPLOYEES ORDER BY 1", empty));
        }

    }
}
