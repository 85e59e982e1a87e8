/*
 * Tests the Oracle schema export and Generate Script As on the HR schema that the constructor
 * loads from the Documenter folder's script. Export resolves ISchemaExport and writes HR's script
 * with each table's foreign keys disabled while its rows are inserted. The round-trip test runs
 * that script through Program.Main into a new SQLite database seeded with the Oracle dictionary
 * tables. It then compares rows, table SQL, indexes, sequences, source and comments. The Generate
 * Script tests take objects from the object cache. The wizard test fills Open Project's modal file
 * dialog from a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools;
using Mono.Data.Sqlite;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SchemaTools
{
    /// <summary>
    /// The schema export (016's OracleSchemaExport, as the program resolves it) of the stand-in's
    /// schema HR (StandInSchemas.sql), run back into an empty stand-in database; Generate Script As
    /// of its table EMPLOYEES.
    /// </summary>
    public class SchemaExportTests : StandInDatabase
    {
        public SchemaExportTests()
        {
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documenter", "StandInSchemas.sql")));
        }

        /// <summary>
        /// Lines are joined with Environment.NewLine so multi-line expectations match the script's
        /// line ends on the running platform.
        /// </summary>
        private static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        /// <summary>
        /// HR's script, the foreign keys of a table disabled while its rows are inserted.
        /// </summary>
        private string Export()
        {
            IDataConnection connection = Connect();
            var export = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISchemaExport>();
            // With DisableConstraints, a table's foreign keys are disabled before its inserts and
            // enabled after their COMMIT, as asserted below.
            var options = new OracleSchemaExportOptionGroup { DisableConstraints = true };
            var template = new SchemaExportTemplate { Database = "HR", Options = options, DataConnectionModel = connection.ConnectionSupport.DataConnectionModel };
            var script = new StringWriter();
            export.Export(template, connection.ConnectionSupport, script);
            return script.ToString();
        }


        [Fact]
        public void TheScriptCreatesTheTablesWithTheirColumnsAndConstraints_InsertsTheirRows_AndRunsBackIntoAnEmptyDatabase()
        {
            string script = Export();

            // The NOT NULL stays inline with its name; the primary and unique keys are table
            // constraints, and the tablespace comes last.
            Assert.Contains(Lines("CREATE TABLE HR.DEPARTMENTS (",
                "  DEPARTMENT_ID NUMBER(4),",
                "  DEPARTMENT_NAME VARCHAR2(30) CONSTRAINT DEPT_NAME_NN NOT NULL,",
                "  CONSTRAINT DEPT_ID_PK PRIMARY KEY (DEPARTMENT_ID),",
                "  CONSTRAINT DEPT_NAME_UK UNIQUE (DEPARTMENT_NAME)",
                ")",
                "TABLESPACE USERS;"), script);
            Assert.Contains(Lines("  SALARY NUMBER(8,2),", "  DEPARTMENT_ID NUMBER(4),", "  CONSTRAINT EMP_EMP_ID_PK PRIMARY KEY (EMPLOYEE_ID),",
                "  CONSTRAINT EMP_SALARY_MIN CHECK (salary > 0)"), script);
            Assert.Contains("CREATE INDEX HR.EMP_NAME_IX ON HR.EMPLOYEES (LAST_NAME) TABLESPACE USERS;", script);
            Assert.Contains("COMMENT ON COLUMN HR.EMPLOYEES.SALARY IS 'Monthly salary of the employee.';", script);
            // The foreign key is not inline in CREATE TABLE but added afterwards by ALTER TABLE.
            Assert.Contains("ALTER TABLE HR.EMPLOYEES ADD CONSTRAINT EMP_DEPT_FK FOREIGN KEY (DEPARTMENT_ID) REFERENCES HR.DEPARTMENTS (DEPARTMENT_ID);", script);
            // START WITH is the sequence's next number, 207, which the round trip expects back as
            // LAST_NUMBER.
            Assert.Contains("CREATE SEQUENCE HR.EMPLOYEES_SEQ START WITH 207 INCREMENT BY 1 MINVALUE 1 NOMAXVALUE NOCACHE NOCYCLE NOORDER;", script);
            Assert.Contains(Lines("CREATE PACKAGE BODY HR.PAY AS", "  PROCEDURE raise_salary (p_employee_id IN NUMBER, p_percent IN NUMBER) IS"), script);
            Assert.Contains("INSERT INTO HR.DEPARTMENTS (DEPARTMENT_ID, DEPARTMENT_NAME) VALUES (10, 'Administration');", script);
            // After the disable come a blank line and a "-- Data of" heading, then the first
            // employee row, 103.
            Assert.Contains(Lines("ALTER TABLE HR.EMPLOYEES DISABLE CONSTRAINT EMP_DEPT_FK;", "", "-- Data of HR.EMPLOYEES",
                "INSERT INTO HR.EMPLOYEES (EMPLOYEE_ID, LAST_NAME, SALARY, DEPARTMENT_ID) VALUES (103, 'Hunold', 9000, 60);"), script);
            // After the last row, 202, come COMMIT, two blank lines and the enable.
            Assert.Contains(Lines("INSERT INTO HR.EMPLOYEES (EMPLOYEE_ID, LAST_NAME, SALARY, DEPARTMENT_ID) VALUES (202, 'Fay', 6000, 20);", "COMMIT;", "", "",
                "ALTER TABLE HR.EMPLOYEES ENABLE CONSTRAINT EMP_DEPT_FK;"), script);
            // The departments are made before the employees that refer to them, and filled first.
            Assert.True(script.IndexOf("CREATE TABLE HR.DEPARTMENTS", StringComparison.Ordinal) < script.IndexOf("CREATE TABLE HR.EMPLOYEES", StringComparison.Ordinal));
            Assert.True(script.IndexOf("INSERT INTO HR.DEPARTMENTS", StringComparison.Ordinal) < script.IndexOf("INSERT INTO HR.EMPLOYEES", StringComparison.Ordinal));

            string empty = Path.Combine(Dir, "empty.db");
            // The new database gets the dictionary tables, a version row and the HR user that the
            // script's objects belong to.
            Query(System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OracleDictionary.sql")) + @"
                INSERT INTO V$VERSION VALUES ('Oracle Database 19c Enterprise Edition Release 19.0.0.0.0 - Production');
                INSERT INTO ALL_USERS VALUES ('HR');", empty);
            // Runs the program's command line in-process on the script file, against the new
            // database, and expects the success code.
            Assert.Equal(ErrorCodes.Success, Program.Main(new[] { "/execute", $"/connection:Server={empty};User Id=hr", "/inputfile:" + WriteScript(script) }));

            // Query returns rows as strings, so equal arrays mean the same values in the same
            // order in both databases.
            Assert.Equal(Query("SELECT * FROM EMPLOYEES ORDER BY EMPLOYEE_ID"), Query("SELECT * FROM EMPLOYEES ORDER BY EMPLOYEE_ID", empty));
            Assert.Equal(Query("SELECT * FROM DEPARTMENTS ORDER BY DEPARTMENT_ID"), Query("SELECT * FROM DEPARTMENTS ORDER BY DEPARTMENT_ID", empty));
            string employees = Query("SELECT sql FROM sqlite_master WHERE name = 'EMPLOYEES'", empty)[0];
            Assert.Contains("CONSTRAINT EMP_EMP_ID_PK PRIMARY KEY (EMPLOYEE_ID)", employees);
            Assert.Contains("CONSTRAINT EMP_DEPT_FK FOREIGN KEY (DEPARTMENT_ID) REFERENCES DEPARTMENTS (DEPARTMENT_ID)", employees);
            // SQLite's own indexes for primary and unique keys have no sql, so only the explicitly
            // created EMP_NAME_IX is listed.
            Assert.Equal(new[] { "EMP_NAME_IX" }, Query("SELECT name FROM sqlite_master WHERE type = 'index' AND sql IS NOT NULL", empty));
            // The view was created and gives the same 6 rows over the copied data.
            Assert.Equal(new[] { "6" }, Query("SELECT COUNT(*) FROM EMP_DETAILS_VIEW", empty));
            Assert.Equal(new[] { "HR|EMPLOYEES_SEQ|207" }, Query("SELECT SEQUENCE_OWNER, SEQUENCE_NAME, LAST_NUMBER FROM ALL_SEQUENCES", empty));
            // The code's source is the same but for its name, which the script writes as the catalog has it.
            Assert.Equal(new[] { "PACKAGE BODY PAY AS\n" }, Query("SELECT TEXT FROM ALL_SOURCE WHERE NAME = 'PAY' AND TYPE = 'PACKAGE BODY' AND LINE = 1", empty));
            // Every source line after the first is identical in both databases.
            Assert.Equal(Query("SELECT TEXT FROM ALL_SOURCE WHERE NAME = 'PAY' AND TYPE = 'PACKAGE BODY' AND LINE > 1 ORDER BY LINE"),
                Query("SELECT TEXT FROM ALL_SOURCE WHERE NAME = 'PAY' AND TYPE = 'PACKAGE BODY' AND LINE > 1 ORDER BY LINE", empty));
            Assert.Equal(new[] { "Monthly salary of the employee." }, Query("SELECT COMMENTS FROM ALL_COL_COMMENTS WHERE TABLE_NAME = 'EMPLOYEES' AND COLUMN_NAME = 'SALARY'", empty));
        }

        [Fact]
        public void GenerateScriptAsGivesATablesCreateAndDropText()
        {
            IDataConnection connection = Connect();
            // The connection is opened before the cache reads the object through it.
            connection.ConnectionSupport.Open();
            IDbObject employees = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IDbObjectCache>().GetManager(connection.ConnectionSupport)
                .CreateObjectByType("HR.EMPLOYEES", false, false, false, "Table");
            var options = new OracleGenerateScriptAsOptionGroup();
            // Cascade constraints affect only the drop text, as the Drop and DropAndCreate
            // assertions show.
            options.IncludeCascadeConstraints = true;

            // Unlike the export, this text also comments the table, and its order is create,
            // index, comments, then the foreign key.
            Assert.Equal(Lines("CREATE TABLE HR.EMPLOYEES (",
                "  EMPLOYEE_ID NUMBER(6),",
                "  LAST_NAME VARCHAR2(25) CONSTRAINT EMP_LAST_NAME_NN NOT NULL,",
                "  SALARY NUMBER(8,2),",
                "  DEPARTMENT_ID NUMBER(4),",
                "  CONSTRAINT EMP_EMP_ID_PK PRIMARY KEY (EMPLOYEE_ID),",
                "  CONSTRAINT EMP_SALARY_MIN CHECK (salary > 0)",
                ")",
                "TABLESPACE USERS;",
                "CREATE INDEX HR.EMP_NAME_IX ON HR.EMPLOYEES (LAST_NAME) TABLESPACE USERS;",
                "COMMENT ON TABLE HR.EMPLOYEES IS 'Employees of the company, with their salary and department.';",
                "COMMENT ON COLUMN HR.EMPLOYEES.SALARY IS 'Monthly salary of the employee.';",
                "ALTER TABLE HR.EMPLOYEES ADD CONSTRAINT EMP_DEPT_FK FOREIGN KEY (DEPARTMENT_ID) REFERENCES HR.DEPARTMENTS (DEPARTMENT_ID);"),
                ScriptGenerator.Generate(employees, GeneateScriptType.Create, options.CreateComparisonOptions()));
            Assert.Equal("DROP TABLE HR.EMPLOYEES CASCADE CONSTRAINTS;", ScriptGenerator.Generate(employees, GeneateScriptType.Drop, options.CreateComparisonOptions()));
            // DropAndCreate is the drop followed directly by the create.
            Assert.StartsWith(Lines("DROP TABLE HR.EMPLOYEES CASCADE CONSTRAINTS;", "CREATE TABLE HR.EMPLOYEES ("),
                ScriptGenerator.Generate(employees, GeneateScriptType.DropAndCreate, options.CreateComparisonOptions()));
        }

        [Fact]
        public void GenerateScriptAsGivesAnIndexsDropAndCreateText()
        {
            IDataConnection connection = Connect();
            connection.ConnectionSupport.Open();
            IDbObject index = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IDbObjectCache>().GetManager(connection.ConnectionSupport)
                .CreateObjectByType("HR.EMP_NAME_IX", false, false, false, "Index");

            // With default options, the index's drop and create are joined by one line end.
            Assert.Equal(Lines("DROP INDEX HR.EMP_NAME_IX;", "CREATE INDEX HR.EMP_NAME_IX ON HR.EMPLOYEES (LAST_NAME) TABLESPACE USERS;"),
                ScriptGenerator.Generate(index, GeneateScriptType.DropAndCreate, new OracleGenerateScriptAsOptionGroup().CreateComparisonOptions()));
        }

        [Fact]
        public void TheWizardsOpenProjectPicksTheProjectsObjects_AndNextGoesOn()
        {
            IDataConnection connection = Connect();
            string project = Path.Combine(Dir, "hr.sep");
            // A project naming the connection, database HR, data included, two objects and no
            // options.
            System.IO.File.WriteAllText(project, $@"<SchemaExportProject>
                <Connection Name=""hr"" Provider=""{Constants.OracleProviderId}"">{ConnectionString}</Connection><Database>HR</Database><IncludeData>true</IncludeData>
                <Objects><Object Type=""Table"" Owner=""HR"" Name=""EMPLOYEES"" /><Object Type=""Sequence"" Owner=""HR"" Name=""EMPLOYEES_SEQ"" /></Objects><Options />
              </SchemaExportProject>");
            IMessageService messages = ServiceManager.Messages;
            // Any message shown during the test is recorded instead of blocking. The previous
            // service is restored in finally.
            var shown = new DataGeneration.DataGenerationDocumentTests.Messages();
            ServiceManager.Messages = shown;
            try
            {
                // IsModal false lets Execute return so the test can drive the shown wizard. The
                // timer ticks every 50 ms.
                using (var wizard = new Devart.SytaTor.SchemaTools.Oracle.OracleSchemaExportWizard(ServiceManager.GetContainer(Constants.OracleProviderId)) { IsModal = false })
                using (var dialogs = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    wizard.ConnectionSupport = connection.ConnectionSupport;
                    wizard.Execute();
                    // Open Project...'s file dialog is modal: a timer, which its loop runs, opens the project in it.
                    dialogs.Tick += (sender, e) =>
                    {
                        // The first visible form other than the wizard is taken to be the file
                        // dialog.
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != wizard && f.Visible);
                        if (dialog != null)
                        {
                            dialogs.Stop();
                            // The filename box is the combo box in DropDown style. Setting it and
                            // clicking the accept button opens the project.
                            dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = project;
                            ((Button)dialog.AcceptButton).PerformClick();
                        }
                    };
                    // Mono's file dialog opens in the folder it was last in, which an earlier test may have deleted: here, this test's.
                    typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Dir });
                    // The timer starts just before the click, because the click stays in the
                    // dialog's loop until the timer accepts it.
                    dialogs.Start();
                    ((Button)wizard.Controls.Find("btOpenProject", true)[0]).PerformClick();
                    // The output file is set before Next, which moves past this page.
                    wizard.Controls.Find("edFile", true)[0].Text = Path.Combine(Dir, "hr.sql");
                    ((Button)wizard.Controls.Find("btNext", true)[0]).PerformClick();

                    // The selected list holds the project's objects by name only, in the project's
                    // order.
                    Assert.Equal(new[] { "EMPLOYEES", "EMPLOYEES_SEQ" }, ((ListBox)wizard.Controls.Find("lbSelected", true)[0]).Items.Cast<object>().Select(i => i.ToString()));
                    ((Button)wizard.Controls.Find("btNext", true)[0]).PerformClick();
                    // No message was shown; on failure the recorded texts are listed.
                    Assert.True(shown.Texts.Count == 0, string.Join(Environment.NewLine, shown.Texts));
                    // The second Next reaches the DDL Options page.
                    Assert.Equal("DDL Options", wizard.Controls.Find("lbCaption", true)[0].Text);
                }
            }
            finally
            {
                ServiceManager.Messages = messages;
            }
        }
    }
}
