/*
 * Tests completion in a SqlDocument. The constructor seeds the dictionary tables with table EMP,
 * table EMPTY_LOG and package PKG, then opens a document on the hr connection. It takes the
 * document's private editor TextBox and completion host through reflection. Each test sets text
 * and caret with Type, or feeds keys with Press, then calls a host method such as ShowMemberList,
 * Commit, ExpandSmartTag or GoToDefinition and checks ShownItems or the editor's text. Dispose
 * releases the document before the base class deletes the database folder.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SqlComplete
{
    /// <summary>
    /// Completion in a SQL document on the stand-in (schema HR: table EMP, package PKG with a
    /// body), driven through the document's completion host as the keys do.
    /// </summary>
    public class CompletionTests : StandInDatabase
    {
        private readonly SqlDocument document;
        private readonly TextBox editor;
        private readonly SqlCompleteWindowHostHelper host;

        public CompletionTests()
        {
            // EMPTY_LOG shares the prefix EMP, so the first test can see both. In ALL_ARGUMENTS,
            // GET_NAME's unnamed row at position 0 carries its return type. The body source ends
            // its first line with char(10), so the text opened by F12 reads "PACKAGE BODY pkg
            // AS\nEND;".
            Query(@"
                INSERT INTO ALL_OBJECTS VALUES ('HR', 'EMP', 'TABLE', 'VALID'), ('HR', 'EMPTY_LOG', 'TABLE', 'VALID'), ('HR', 'PKG', 'PACKAGE', 'VALID'), ('HR', 'PKG', 'PACKAGE BODY', 'VALID');
                INSERT INTO ALL_TAB_COLUMNS (OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, COLUMN_ID)
                  VALUES ('HR', 'EMP', 'EMPNO', 'NUMBER', 22, 4, 0, 1), ('HR', 'EMP', 'ENAME', 'VARCHAR2', 10, NULL, NULL, 2);
                INSERT INTO ALL_PROCEDURES (OWNER, OBJECT_NAME, PROCEDURE_NAME, SUBPROGRAM_ID) VALUES ('HR', 'PKG', 'RAISE_SAL', 1), ('HR', 'PKG', 'GET_NAME', 2);
                INSERT INTO ALL_ARGUMENTS (OWNER, PACKAGE_NAME, OBJECT_NAME, SUBPROGRAM_ID, ARGUMENT_NAME, POSITION, DATA_LEVEL, DATA_TYPE, IN_OUT) VALUES
                  ('HR', 'PKG', 'RAISE_SAL', 1, 'P_EMPNO', 1, 0, 'NUMBER', 'IN'),
                  ('HR', 'PKG', 'GET_NAME', 2, NULL, 0, 0, 'VARCHAR2', 'OUT'), ('HR', 'PKG', 'GET_NAME', 2, 'P_EMPNO', 1, 0, 'NUMBER', 'IN');
                INSERT INTO ALL_SOURCE (OWNER, NAME, TYPE, LINE, TEXT) VALUES ('HR', 'PKG', 'PACKAGE BODY', 1, 'PACKAGE BODY pkg AS' || char(10)), ('HR', 'PKG', 'PACKAGE BODY', 2, 'END;');");
            document = new SqlDocument("test.sql", Connect());
            const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
            // The field names are private to SqlDocument. If one is renamed, GetField returns null
            // and the constructor fails.
            editor = (TextBox)typeof(SqlDocument).GetField("_editor", field).GetValue(document);
            host = (SqlCompleteWindowHostHelper)typeof(SqlDocument).GetField("_sqlCompleteWindowHost", field).GetValue(document);
        }

        public override void Dispose()
        {
            document.Dispose();
            base.Dispose();
        }

        private void Type(string text)
        {
            // Replaces all of the text and puts the caret at its end.
            editor.Text = text;
            editor.Select(text.Length, 0);
        }

        /// <summary>
        /// Types the keys at the caret as the keyboard does: each one's key press, then the change of the text.
        /// </summary>
        private static void Press(TextBox box, string keys)
        {
            foreach (char key in keys)
            {
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs(key) });
                // SelectedText inserts the key at the caret, replacing any selection, and moves
                // the caret past it.
                box.SelectedText = key.ToString();
            }
        }

        [Fact]
        public void AfterFromTheSchemasTablesAreOfferedAndTheChosenOneIsInserted()
        {
            Type("SELECT * FROM ");
            Assert.True(host.ShowMemberList());
            Assert.Contains("EMP", host.ShownItems.Select(i => i.Name));
            Assert.Contains("EMPTY_LOG", host.ShownItems.Select(i => i.Name));

            // With the lowercase prefix "em" typed, committing EMP replaces the prefix, so the
            // text ends in the upper-case name.
            Type("SELECT * FROM em");
            Assert.True(host.ShowMemberList());
            host.Commit(host.ShownItems.First(i => i.Name == "EMP"));
            Assert.Equal("SELECT * FROM EMP", editor.Text);
        }

        [Fact]
        public void AfterAnAliasTheTablesColumnsAreOffered()
        {
            Type("SELECT e. FROM emp e");
            // The caret goes back to just after "e.", with the FROM clause still following it.
            editor.Select("SELECT e.".Length, 0);
            Assert.True(host.ShowMemberList());
            Assert.Equal(new[] { "EMPNO", "ENAME" }, host.ShownItems.OfType<IDeclaration>().Select(i => i.Name).OrderBy(n => n));
        }

        [Fact]
        public void AfterAPackageNameItsMembersAreOffered()
        {
            // CRLF line breaks, as a TextBox holds them.
            Type("BEGIN\r\n  pkg.");
            Assert.True(host.ShowMemberList());
            Assert.Equal(new[] { "GET_NAME", "RAISE_SAL" }, host.ShownItems.OfType<IDeclaration>().Select(i => i.Name).OrderBy(n => n));
        }

        [Fact]
        public void ADotTypedAfterASchemasNameInTheOpenListShowsTheSchemasObjects()
        {
            Query("INSERT INTO ALL_USERS VALUES ('SCOTT'); INSERT INTO ALL_OBJECTS VALUES ('SCOTT', 'BONUS', 'TABLE', 'VALID');");
            // The document sits in a shown form so that key handling and the list work as they do
            // on screen. It is removed from the form before disposal so the form does not dispose
            // it; the class's Dispose does that.
            using (var form = new Form { Controls = { document } })
            {
                form.Show();
                Type("SELECT * FROM ");
                Press(editor, "s");
                Assert.Contains("SCOTT", host.ShownItems.Select(i => i.Name));
                // While the list is open, typing the rest of the schema name and a dot must switch
                // it to that schema's objects alone.
                Press(editor, "cott.");
                Assert.True(host.IsListShown);
                Assert.Equal(new[] { "BONUS" }, host.ShownItems.Select(i => i.Name));
                form.Controls.Remove(document);
            }
        }

        [Fact]
        public void TypingOnAConnectionThatCannotOpenOffersNothing()
        {
            // "nobody" is not a user in ALL_USERS, so this connection cannot open.
            IDataConnection refused = ServiceManager.GetService<IDataConnectionService>().CreateConnection(
                new DataConnectionModel { Name = "nobody", Provider = Constants.OracleProviderId, ConnectionString = $"Server={File};User Id=nobody" }, false);
            using (var other = new SqlDocument("refused.sql", refused))
            {
                var box = (TextBox)typeof(SqlDocument).GetField("_editor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(other);
                box.Text = "SELECT * FROM ";
                box.Select(box.TextLength, 0);
                Press(box, "e");
                // Typing must still insert the key and nothing else, with no exception from the
                // completion attempt.
                Assert.Equal("SELECT * FROM e", box.Text);
            }
        }

        [Fact]
        public void TheSmartTagOfAPackageBodyWritesItsRoutinesStubs()
        {
            Type("CREATE OR REPLACE PACKAGE BODY pkg");
            Assert.True(host.ExpandSmartTag());
            // Whitespace is collapsed to single spaces, so the assertions do not depend on the
            // stub's line breaks or indentation.
            string body = string.Join(" ", editor.Text.Split(new[] { ' ', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
            Assert.StartsWith("CREATE OR REPLACE PACKAGE BODY pkg AS ", body);
            Assert.Contains("PROCEDURE RAISE_SAL (P_EMPNO IN NUMBER) IS BEGIN", body);
            Assert.Contains("FUNCTION GET_NAME (P_EMPNO IN NUMBER) RETURN VARCHAR2 IS BEGIN RETURN NULL; END;", body);
            Assert.EndsWith("END;", body);
        }

        [Fact]
        public void F12OnAPackageOpensItsBody()
        {
            Type("BEGIN\r\n  pkg.raise_sal(1);\r\nEND;");
            // The caret goes inside "pkg", after "pk".
            editor.Select("BEGIN\r\n  pk".Length, 0);
            using (var window = new MainWindow())
            {
                window.Show();
                Assert.True(host.GoToDefinition());
                var opened = (SqlDocument)ServiceManager.Documents.ActiveDocument;
                Assert.Equal("PKG.sql", opened.Name);
                // Line endings are normalized and trailing whitespace trimmed, so only the text
                // itself is compared.
                Assert.Equal("CREATE OR REPLACE PACKAGE BODY pkg AS\nEND;", opened.Script.Replace("\r\n", "\n").TrimEnd());
            }
        }
    }
}
