/*
 * Drives the Security Manager through the main window against dictionary rows set up in the
 * constructor. It opens the tool from the Database menu and walks the tree of users, roles and
 * profiles. It then opens one user's editor to read the loaded profile, quotas and roles, ticks a
 * box in the roles grid and compares the resulting DDL before pressing Apply. Console.Error is
 * captured in a StringWriter for the whole flow, so the test can show that nothing is reported
 * before Apply and that the server's refusal is reported after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Security;
using Devart.SytaTor.SecurityManager.Oracle;
using Devart.SytaTor.UI.Tree;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Security
{
    /// <summary>
    /// Database › Security Manager on the stand-in: ANNA (quota on USERS, role CONNECT, profile APP),
    /// the roles and profiles; an edit's DDL, and Apply sending it to the server.
    /// </summary>
    public class SecurityManagerTests : StandInDatabase
    {
        public SecurityManagerTests()
        {
            // Only two users exist here; TEMP has no quota row, and APP_ADMIN is a role the edited
            // user does not hold.
            Query(@"INSERT INTO DBA_USERS (USERNAME, ACCOUNT_STATUS, DEFAULT_TABLESPACE, TEMPORARY_TABLESPACE, PROFILE, CREATED, AUTHENTICATION_TYPE)
                    VALUES ('ANNA', 'OPEN', 'USERS', 'TEMP', 'APP', '2024-01-15 09:30:00', 'PASSWORD'), ('HR', 'OPEN', 'USERS', 'TEMP', 'DEFAULT', '2023-05-01 08:00:00', 'PASSWORD');
                INSERT INTO DBA_TS_QUOTAS (TABLESPACE_NAME, USERNAME, BYTES, MAX_BYTES) VALUES ('USERS', 'ANNA', 0, 10485760);
                INSERT INTO DBA_ROLE_PRIVS (GRANTEE, GRANTED_ROLE, ADMIN_OPTION, DEFAULT_ROLE) VALUES ('ANNA', 'CONNECT', 'NO', 'YES');
                INSERT INTO DBA_ROLES (ROLE, PASSWORD_REQUIRED, AUTHENTICATION_TYPE) VALUES ('CONNECT', 'NO', 'NONE'), ('APP_ADMIN', 'YES', 'PASSWORD');
                INSERT INTO DBA_TABLESPACES (TABLESPACE_NAME, CONTENTS) VALUES ('USERS', 'PERMANENT'), ('TEMP', 'TEMPORARY');
                INSERT INTO DBA_PROFILES (PROFILE, RESOURCE_NAME, RESOURCE_TYPE, ""LIMIT"") VALUES ('APP', 'SESSIONS_PER_USER', 'KERNEL', '4'),
                    ('APP', 'PASSWORD_LIFE_TIME', 'PASSWORD', '180');");
        }

        /// <summary>
        /// Depth-first, each control before its children, so Single and First search the whole
        /// control tree.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void SecurityManagerListsThePrincipals_OpensAUserWithItsValues_ApplySendsTheEditsDdl()
        {
            Connect();
            using (var window = new MainWindow())
            {
                window.Show();
                var error = new System.IO.StringWriter();
                // Anything the UI writes to standard error lands here, so the test can check that
                // it stays empty until Apply.
                Console.SetError(error);
                var items = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Database").DropDownItems;
                items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Security Manager").PerformClick();
                var manager = Descendants(window).OfType<OracleSecurityManagerToolWindow>().Single();
                var tree = Descendants(manager).OfType<HierarchyControl>().First();
                Assert.Equal(new[] { "Users", "Roles", "Profiles" }, tree.GetChildren(null).Select(n => n.DisplayText));
                // PUBLIC is listed though it has no DBA_USERS row, and the names come sorted.
                Assert.Equal(new[] { "ANNA", "HR", "PUBLIC" }, tree.GetChildren(tree.ExpandPath("Users", false, false, true)).Select(n => n.DisplayText));
                // APP_ADMIN was inserted after CONNECT but is listed first, which shows the roles
                // are sorted too.
                Assert.Equal(new[] { "APP_ADMIN", "CONNECT" }, tree.GetChildren(tree.ExpandPath("Roles", false, false, true)).Select(n => n.DisplayText));

                // After this call the manager's current editor is the user's, with the loaded user
                // as its LocalObject.
                tree.ExpandPath("Users\\ANNA", true, false, false);
                var editor = (Devart.SytaTor.Security.Oracle.OracleUserSecurityEditorControl)manager.CurrentEditorControl;
                var user = (OracleUser)editor.DbObjectEditor.LocalObject;
                Assert.Equal("APP", user.Profile);
                // The quota is read back in bytes: 10485760 is 10 × 1024 × 1024.
                Assert.Equal(10485760, user.TablespaceQuotas["USERS"].Quota);

                var tabs = Descendants(editor).OfType<DevExpress.XtraTab.XtraTabControl>().Single();
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => (string)p.Tag == "PageTablespaceQuota");
                // Only the selected tab's grid is visible, which picks out the quota grid.
                var quotas = Descendants(editor).OfType<DataGridView>().Single(g => g.Visible);
                // Every tablespace is listed, TEMP with no quota, and 10485760 bytes are shown as
                // 10 MB.
                Assert.Equal(new[] { "TEMP " + Devart.SytaTor.Oracle.OracleSR.QuotaNone, "USERS 10 " + GlossaryRes.UnitsMBytes }, quotas.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue + " " + r.Cells[1].FormattedValue));
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => (string)p.Tag == "PageRoles");
                var roles = Descendants(editor).OfType<DevExpress.XtraGrid.GridControl>().Single(g => g.Visible);
                var table = (DataTable)roles.DataSource;
                // Column 1 holds the grant check box: CONNECT is granted and APP_ADMIN is not.
                Assert.Equal(new[] { "APP_ADMIN Unchecked", "CONNECT Checked" }, table.Rows.Cast<DataRow>().Select(r => r[0] + " " + ((Devart.Shell.Controls.ICheckable)r[1]).CheckState));
                ((Devart.Shell.Controls.ICheckable)table.Rows[0][2]).CheckState = CheckState.Checked;
                // Ticking only the admin column of APP_ADMIN (row 0, column 2) grants the role as
                // well, with the admin option.
                Assert.Equal("GRANT APP_ADMIN TO ANNA WITH ADMIN OPTION;", editor.DbObjectEditor.GetCurrentAlterText(false));
                Assert.Equal("", error.ToString());

                // Apply sends the DDL to the server, and SQLite cannot parse GRANT, so the error
                // is written to the captured writer.
                Descendants(manager).OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
                // Standard error is pointed back at the real stream before the assertion, so a
                // failure does not leave the captured writer in place.
                Console.SetError(new System.IO.StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
                Assert.Contains("near \"GRANT\"", error.ToString());
            }
        }
    }
}
