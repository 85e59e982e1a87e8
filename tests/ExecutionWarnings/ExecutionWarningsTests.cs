/*
 * Checks the warnings that ExecutionWarningsListener.BeforeExecute raises for Oracle scripts. A
 * DELETE without WHERE or a TRUNCATE stops the script with an ExecutionWarningException naming the
 * table and the line. The same words inside strings, comments, PL/SQL bodies or procedure calls
 * pass. Further tests cover switching a rule off on its option page and the lexer the listener
 * relies on.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Xunit;

namespace SytaTor.Tests.ExecutionWarnings
{
    public class ExecutionWarningsTests : IsolatedSettings
    {
        public ExecutionWarningsTests()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly);
        }

        /// <summary>
        /// Record.Exception returns null when BeforeExecute throws nothing.
        /// </summary>
        private static System.Exception Run(string script)
        {
            return Record.Exception(() => ExecutionWarningsListener.BeforeExecute(Constants.OracleProviderId, script));
        }

        [Theory]
        [InlineData("SELECT * FROM emp;\nDELETE FROM emp WHERE id = 1;\n\n  delete \"Dept\" ;\nDELETE FROM x;")]
        [InlineData("-- last\nUPDATE emp SET sal = 1 WHERE id = 2;\n/\n  DELETE FROM \"Dept\"")]
        public void DeleteWithoutWhereStopsTheScript(string script)
        {
            var warning = Assert.IsType<ExecutionWarningException>(Run(script));
            Assert.Equal("DELETE without WHERE: table \"Dept\", line 4.", warning.Message);
            Assert.Equal("OracleDelete", warning.WarningCode);
        }

        [Fact]
        public void TruncateStopsTheScript_ACallOfATruncateProcedureDoesNot()
        {
            var warning = Assert.IsType<ExecutionWarningException>(Run("CALL pkg.truncate();\nSELECT 1 FROM dual;\n\nTRUNCATE TABLE emp;"));
            Assert.Equal("TRUNCATE: table emp, line 4.", warning.Message);
            Assert.Equal("OracleTruncate", warning.WarningCode);
        }

        [Fact]
        public void CleanScriptsPass_DeleteInBodiesStringsAndCommentsIsNoWarning()
        {
            // Each line covers a case that must stay silent: a WHERE with a subquery, GRANT
            // DELETE, keywords inside plain and q-quoted literals and in comments, and DELETE
            // inside an anonymous block, a procedure with a nested END IF, and a trigger with END
            // CASE. The last line is a filtered DELETE without a terminator.
            string script = string.Join("\n",
                "DELETE FROM emp e WHERE e.id IN (SELECT id FROM old);",
                "GRANT DELETE ON emp TO scott;",
                "INSERT INTO log VALUES ('DELETE FROM emp; TRUNCATE TABLE emp', q'[it's; DELETE FROM x]'); -- DELETE FROM emp;",
                "/* TRUNCATE TABLE emp; */",
                "BEGIN NULL; DELETE FROM tmp; END;",
                "/",
                "CREATE OR REPLACE PROCEDURE purge AS n NUMBER; BEGIN IF n > 0 THEN NULL; END IF; DELETE FROM tmp; END purge;",
                "/",
                "CREATE TRIGGER trg BEFORE DELETE ON emp FOR EACH ROW BEGIN",
                "  CASE WHEN :old.id > 0 THEN DELETE FROM child; ELSE NULL; END CASE; DELETE FROM other;",
                "END;",
                "/",
                "DELETE FROM emp WHERE id = 3");
            Assert.Null(Run(script));
            // Empty and comment-only scripts give no warning either.
            Assert.Null(Run(""));
            Assert.Null(Run("-- nothing but a comment\n"));
        }

        [Fact]
        public void RuleSwitchedOffOnTheOptionPageGivesNoWarning()
        {
            Type pageType = ServiceManager.Exports.Single(t => t.Name == "OracleExecutionWarningsOptionPage");
            // The page type is found by name among the exports, and its non-public constructor is
            // allowed.
            using (var page = (BaseOptionsControl)Activator.CreateInstance(pageType, true))
            {
                page.LoadToControls();
                var rules = (CheckedListBox)page.Controls.Find("rules", true).Single();
                // The rule is found by its display text, and ApplyChanges stores the unchecked
                // state before the page is disposed.
                rules.SetItemChecked(rules.Items.IndexOf("DELETE without WHERE"), false);
                page.ApplyChanges();
            }
            // Only the DELETE rule is off, so TRUNCATE still stops the script.
            Assert.Null(Run("DELETE FROM emp;"));
            Assert.IsType<ExecutionWarningException>(Run("TRUNCATE TABLE emp;"));
        }

        [Fact]
        public void LexerKeepsKeywordsInStringsCommentsAndQuotedNamesOut()
        {
            IIocContainer oracle = ServiceManager.GetContainer(Constants.OracleProviderId);
            ISyntaxSchema schema = oracle.Resolve<ISyntaxSchema>();
            string text = "Delete /* WHERE */ FROM \"Where\".emp -- TRUNCATE\n  WHERE n = N'UPDATE''s' || q'{ } ; }' || 1.5e3/2\n /\n&&tab;";
            // Passing true leaves comments out of the token stream. Passing false keeps them with
            // type 1, as the last assert shows.
            ISqlTokenSource tokens = oracle.Resolve<ITokenSourceProvider>().GetTokens(text, true);
            // The q-quote with a semicolon inside, the doubled quote in N'UPDATE''s', 1.5e3, &&tab
            // and the lone slash each stay a single token.
            Assert.Equal(new[] { "Delete", "FROM", "\"Where\"", ".", "emp", "WHERE", "n", "=", "N'UPDATE''s'", "||", "q'{ } ; }'", "||", "1.5e3", "/", "2", "/", "&&tab", ";" },
                tokens.Select(t => t.Text));
            // Mixed-case Delete gets the DELETE keyword's type, while the quoted "Where" gets a
            // different type from the WHERE keyword.
            Assert.Equal(new[] { schema.GetTokenNumber("DELETE"), schema.GetTokenNumber("from"), 75, schema.GetTokenNumber("."), 16, schema.GetTokenNumber("WHERE"), 16,
                schema.GetTokenNumber("="), 3, schema.GetTokenNumber("||"), 3, schema.GetTokenNumber("||"), 2, schema.GetTokenNumber("/"), 2, 27, 514, 26 },
                tokens.Select(t => t.Type));
            IToken where = tokens.First(t => t.Text == "WHERE");
            // Start gives a zero-based column in X and line in Y: WHERE follows two spaces on the
            // second line, which is (2, 1).
            Assert.Equal(new System.Drawing.Point(2, 1), where.Start);
            Assert.Equal(3, tokens.Last().Start.Y);

            tokens = oracle.Resolve<ITokenSourceProvider>().GetTokens(text, false);
            Assert.Equal(new[] { "/* WHERE */", "-- TRUNCATE" }, tokens.Where(t => t.Type == 1).Select(t => t.Text));
        }
    }
}
