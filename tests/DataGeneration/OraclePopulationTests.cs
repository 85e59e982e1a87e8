/*
 * Runs full data populations against a database whose catalog views are filled by hand. The
 * constructor creates ITEMS and writes matching rows into the catalog views, so the metadata
 * provider reads four columns and a unique index on ID. ReadItems opens a connection, builds
 * DgSettings on the Oracle container and reads the tables with a row count. Each test then either
 * calls Populate and queries the inserted data, or calls WriteScript and checks the SQL lines it
 * emits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.Utils;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.DataGeneration
{
    /// <summary>
    /// The stand-in's HR.ITEMS (a unique ID, a NUMBER(5,2) price, a VARCHAR2(10) name, a date) read
    /// from the catalog and filled by a population with the generators that fit its columns, as the
    /// population's options ask.
    /// </summary>
    public class OraclePopulationTests : StandInDatabase
    {
        public OraclePopulationTests()
        {
            // The rows in ALL_INDEXES and ALL_IND_COLUMNS are the only catalog entries marking ID
            // unique, and the first test expects 300 distinct IDs; column types, lengths and
            // nullability there must match the real table.
            Query(@"
                CREATE TABLE ITEMS (ID NUMBER(6) NOT NULL, PRICE NUMBER(5,2) NOT NULL, NAME VARCHAR2(10), CREATED DATE);
                CREATE UNIQUE INDEX ITEMS_ID ON ITEMS (ID);
                INSERT INTO ALL_OBJECTS (OWNER, OBJECT_NAME, OBJECT_TYPE, STATUS) VALUES ('HR', 'ITEMS', 'TABLE', 'VALID');
                INSERT INTO ALL_TABLES (OWNER, TABLE_NAME, STATUS) VALUES ('HR', 'ITEMS', 'VALID');
                INSERT INTO ALL_TAB_COLS (OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE, COLUMN_ID,
                  CHAR_LENGTH, CHAR_USED, HIDDEN_COLUMN, VIRTUAL_COLUMN, USER_GENERATED)
                VALUES ('HR', 'ITEMS', 'ID', 'NUMBER', 22, 6, 0, 'N', 1, 0, NULL, 'NO', 'NO', 'YES'),
                  ('HR', 'ITEMS', 'PRICE', 'NUMBER', 22, 5, 2, 'N', 2, 0, NULL, 'NO', 'NO', 'YES'),
                  ('HR', 'ITEMS', 'NAME', 'VARCHAR2', 10, NULL, NULL, 'Y', 3, 10, 'B', 'NO', 'NO', 'YES'),
                  ('HR', 'ITEMS', 'CREATED', 'DATE', 7, NULL, NULL, 'Y', 4, 0, NULL, 'NO', 'NO', 'YES');
                INSERT INTO ALL_INDEXES (OWNER, TABLE_OWNER, TABLE_NAME, INDEX_NAME, UNIQUENESS, INDEX_TYPE) VALUES ('HR', 'HR', 'ITEMS', 'ITEMS_ID', 'UNIQUE', 'NORMAL');
                INSERT INTO ALL_IND_COLUMNS (INDEX_OWNER, INDEX_NAME, TABLE_OWNER, TABLE_NAME, COLUMN_NAME, COLUMN_POSITION) VALUES ('HR', 'ITEMS_ID', 'HR', 'ITEMS', 'ID', 1);");
        }

        /// <summary>
        /// Opens the connection before building the settings, reads every HR table through
        /// IDgMetadataProvider and sets the same RowsToGenerate on each. It returns both the
        /// settings and the tables because Populate and WriteScript are built on the settings.
        /// </summary>
        private (DgSettings, List<DgTable>) ReadItems(int rows)
        {
            IDataConnectionSupport connection = Connect().ConnectionSupport;
            connection.Open();
            var settings = new DgSettings(ServiceManager.GetContainer(Constants.OracleProviderId), connection, "HR");
            List<DgTable> tables = settings.Container.Resolve<IDgMetadataProvider>().GetTables(settings, new[] { "HR" });
            tables.ForEach(t => t.RowsToGenerate = rows);
            return (settings, tables);
        }

        [Fact]
        public void APopulationInsertsTheRowsAsked_EachValueOfItsColumnsTypeLengthPrecisionAndNullability()
        {
            (DgSettings settings, List<DgTable> tables) = ReadItems(300);
            DgTable items = Assert.Single(tables);
            // FullName quotes both the owner and the table name.
            Assert.Equal("\"HR\".\"ITEMS\"", items.FullName);
            Assert.Equal(new[] { "ID", "PRICE", "NAME", "CREATED" }, items.Columns.Select(c => c.Name));

            new DataPopulation(settings).Populate(tables, CancellationToken.None);

            // Query returns each row as one string with fields joined by '|'; CREATED is cast to
            // text so its format can be matched.
            List<string[]> rows = Query("SELECT ID, PRICE, NAME, CAST(CREATED AS TEXT) FROM ITEMS").Select(r => r.Split('|')).ToList();
            Assert.Equal(300, rows.Count);
            Assert.Equal(300, rows.Select(r => r[0]).Distinct().Count());
            Assert.All(rows, r =>
            {
                decimal price = decimal.Parse(r[1], NumberStyles.Float, CultureInfo.CurrentCulture);
                // ID must fit NUMBER(6), and the price must stay below 1000 in magnitude with at
                // most two decimals for NUMBER(5,2); the whole row is the failure message.
                Assert.True(Math.Abs(decimal.Parse(r[0], CultureInfo.CurrentCulture)) <= 999999m && Math.Abs(price) < 1000m && Math.Round(price, 2) == price, string.Join("|", r));
                Assert.True(r[2].Length <= 10, r[2]);
                // CREATED is nullable, so an empty field is allowed; otherwise it must be a date
                // with time to the second.
                Assert.True(r[3] == string.Empty || Regex.IsMatch(r[3], @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$"), r[3]);
            });
            // NAME is nullable, and at least one of the 300 rows must leave it null, so nullable
            // columns do receive nulls.
            Assert.Contains(rows, r => r[2] == string.Empty);
        }

        [Fact]
        public void APopulationWritesItsRowsAsAScriptThatInsertsThem()
        {
            (DgSettings settings, List<DgTable> tables) = ReadItems(5);
            var script = new StringWriter();

            // WriteScript emits the statements into the writer instead of running them.
            new DataPopulation(settings).WriteScript(tables, script);

            string[] lines = script.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Five rows give five INSERT lines plus COMMIT, counted after empty lines are removed.
            Assert.Equal(6, lines.Length);
            Assert.Equal("COMMIT;", lines[5]);
            foreach (string insert in lines.Take(5))
            {
                Assert.StartsWith("INSERT INTO \"HR\".\"ITEMS\" (\"ID\", \"PRICE\", \"NAME\", \"CREATED\") VALUES (", insert);
                // Each INSERT, without its trailing semicolon, is executed to show the emitted
                // literals are valid for this column set; the count afterwards must be 5.
                QueryHelper.ExecuteNonQuery(settings.ConnectionSupport, insert.TrimEnd(';'), null);
            }
            Assert.Equal(new[] { "5" }, Query("SELECT COUNT(*) FROM ITEMS"));
        }

        [Fact]
        public void ATableOrViewGeneratorDrawsFromTheRowsThatItsPopulationInserted()
        {
            // A second table with one nullable NUMBER(6) column, listed in ALL_TABLES and
            // ALL_TAB_COLS so ReadItems returns it together with ITEMS.
            Query(@"CREATE TABLE TAGS (ITEM_ID NUMBER(6));
                INSERT INTO ALL_TABLES (OWNER, TABLE_NAME, STATUS) VALUES ('HR', 'TAGS', 'VALID');
                INSERT INTO ALL_TAB_COLS (OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE, COLUMN_ID,
                  CHAR_LENGTH, CHAR_USED, HIDDEN_COLUMN, VIRTUAL_COLUMN, USER_GENERATED)
                VALUES ('HR', 'TAGS', 'ITEM_ID', 'NUMBER', 22, 6, 0, 'Y', 1, 0, NULL, 'NO', 'NO', 'YES');");
            (DgSettings settings, List<DgTable> tables) = ReadItems(5);
            DgColumn itemId = tables.Single(t => t.Name == "TAGS").Columns.Single();
            // Setting GeneratorGuid and Options by hand replaces whatever generator the metadata
            // read assigned; the options name HR.ITEMS.ID as the value source.
            itemId.GeneratorGuid = new Guid("56d97ae1-41a1-4719-b1c4-8f2fb9b9735c");
            itemId.Options = new OracleDatabaseTableValuesGeneratorOptions { Schema = "HR", Table = "ITEMS", Column = "ID" };

            // One Populate fills both tables, and TAGS can only draw IDs that ITEMS already holds.
            new DataPopulation(settings).Populate(tables, CancellationToken.None);

            // All five TAGS values must be IDs present in ITEMS.
            Assert.Equal(new[] { "5" }, Query("SELECT COUNT(*) FROM TAGS WHERE ITEM_ID IN (SELECT ID FROM ITEMS)"));
        }

        [Fact]
        public void ThePopulationOptionsDisableTheForeignKeysAndTriggersAroundTheInserts_AndShapeTheScript()
        {
            Query(@"INSERT INTO ALL_CONSTRAINTS (OWNER, TABLE_NAME, CONSTRAINT_NAME, CONSTRAINT_TYPE, STATUS) VALUES ('HR', 'ITEMS', 'ITEMS_OWNER_FK', 'R', 'ENABLED');
                INSERT INTO ALL_TRIGGERS (OWNER, TRIGGER_NAME, TABLE_OWNER, TABLE_NAME, STATUS) VALUES ('HR', 'ITEMS_BI', 'HR', 'ITEMS', 'ENABLED');");
            const string states = "SELECT STATUS FROM ALL_CONSTRAINTS WHERE TABLE_NAME = 'ITEMS' UNION ALL SELECT STATUS FROM ALL_TRIGGERS WHERE TABLE_NAME = 'ITEMS'";
            (DgSettings settings, List<DgTable> tables) = ReadItems(2);
            // With UseSchemaNamePrefix off, names are unqualified; IncludePrintComments adds a
            // PROMPT line after each insert comment.
            var options = new OracleDataSynchronizationOptions { DisableForeignKeys = true, DisableDmlTriggers = true, UseSchemaNamePrefix = false,
                IncludePrintComments = true, ExecuteAsSingleTransaction = false, RollbackOnError = false };
            var population = new DataPopulation(settings) { Options = options };
            var script = new StringWriter();

            population.WriteScript(tables, script);

            string[] lines = script.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "-- Disable foreign keys", "ALTER TABLE \"ITEMS\" DISABLE CONSTRAINT \"ITEMS_OWNER_FK\";", "-- Disable DML triggers",
                "ALTER TABLE \"ITEMS\" DISABLE ALL TRIGGERS;", "-- Inserting 2 rows into table \"ITEMS\"", "PROMPT Inserting 2 rows into table \"ITEMS\"" }, lines.Take(6));
            Assert.All(lines.Skip(6).Take(2), l => Assert.StartsWith("INSERT INTO \"ITEMS\" (", l));
            // After the inserts comes COMMIT, then re-enabling in reverse order: triggers first,
            // foreign keys last.
            Assert.Equal(new[] { "COMMIT;", "-- Enable DML triggers", "ALTER TABLE \"ITEMS\" ENABLE ALL TRIGGERS;", "-- Enable foreign keys",
                "ALTER TABLE \"ITEMS\" ENABLE CONSTRAINT \"ITEMS_OWNER_FK\";" }, lines.Skip(8));

            var during = new List<string>();
            // The handler snapshots the constraint and trigger status on each Progress event; two
            // events with two statuses each give the four DISABLED entries.
            population.Progress += (sender, e) => during.AddRange(Query(states));
            population.Populate(tables, CancellationToken.None);

            Assert.Equal(new[] { "DISABLED", "DISABLED", "DISABLED", "DISABLED" }, during);
            // After Populate returns, the foreign key and the trigger are both enabled again.
            Assert.Equal(new[] { "ENABLED", "ENABLED" }, Query(states));
            Assert.Equal(new[] { "2" }, Query("SELECT COUNT(*) FROM ITEMS"));
        }
    }
}
