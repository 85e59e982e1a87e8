/*
 * Checks the DDL that the Oracle security objects generate. The constructor fills dictionary views
 * with one user, that user's quota, role, table and column grants, and a profile with four limits.
 * Open connects and builds an OracleSecurity over that connection. Each test creates or loads a
 * user or profile, edits a Clone and compares GetAlterText against the original. A null original
 * counts as a new object and yields CREATE, while an unchanged clone yields an empty string.
 */
using System;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Security;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.Security
{
    /// <summary>
    /// The Security Manager's DDL: a new user's, and the changes of a profile and a user read from
    /// the stand-in's DBA_ views (ANNA, granted CONNECT and privileges on HR.DEPT; the profile APP).
    /// </summary>
    public class OracleSecurityDdlTests : StandInDatabase
    {
        public OracleSecurityDdlTests()
        {
            // The column grants cover two columns of DEPT, so revoking one leaves the other to be
            // granted again. CONNECT_TIME has no profile row at all, and IDLE_TIME is stored as
            // DEFAULT.
            Query(@"INSERT INTO ALL_OBJECTS VALUES ('HR', 'DEPT', 'TABLE', 'VALID');
                INSERT INTO DBA_USERS (USERNAME, ACCOUNT_STATUS, DEFAULT_TABLESPACE, TEMPORARY_TABLESPACE, PROFILE, CREATED, AUTHENTICATION_TYPE)
                    VALUES ('ANNA', 'OPEN', 'USERS', 'TEMP', 'APP', '2024-01-15 09:30:00', 'PASSWORD');
                INSERT INTO DBA_TS_QUOTAS (TABLESPACE_NAME, USERNAME, BYTES, MAX_BYTES) VALUES ('USERS', 'ANNA', 0, -1);
                INSERT INTO DBA_ROLE_PRIVS (GRANTEE, GRANTED_ROLE, ADMIN_OPTION, DEFAULT_ROLE) VALUES ('ANNA', 'CONNECT', 'NO', 'YES');
                INSERT INTO ALL_TAB_PRIVS (GRANTOR, GRANTEE, TABLE_SCHEMA, TABLE_NAME, PRIVILEGE, GRANTABLE)
                    VALUES ('HR', 'ANNA', 'HR', 'DEPT', 'SELECT', 'NO'), ('HR', 'ANNA', 'HR', 'DEPT', 'DELETE', 'YES');
                INSERT INTO ALL_COL_PRIVS (GRANTOR, GRANTEE, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, PRIVILEGE, GRANTABLE)
                    VALUES ('HR', 'ANNA', 'HR', 'DEPT', 'DNAME', 'UPDATE', 'NO'), ('HR', 'ANNA', 'HR', 'DEPT', 'DEPTNO', 'UPDATE', 'NO');
                INSERT INTO DBA_PROFILES (PROFILE, RESOURCE_NAME, RESOURCE_TYPE, ""LIMIT"") VALUES ('APP', 'SESSIONS_PER_USER', 'KERNEL', '4'),
                    ('APP', 'PASSWORD_LIFE_TIME', 'PASSWORD', '180'), ('APP', 'PASSWORD_VERIFY_FUNCTION', 'PASSWORD', 'NULL'),
                    ('APP', 'IDLE_TIME', 'KERNEL', 'DEFAULT');");
        }

        private OracleSecurity Open()
        {
            IDataConnection connection = Connect();
            // The connection is opened here, before OracleSecurity is handed its
            // ConnectionSupport.
            connection.ConnectionSupport.Open();
            return new OracleSecurity(ServiceManager.GetContainer(Constants.OracleProviderId), connection.ConnectionSupport);
        }

        /// <summary>
        /// The statements of a multi-statement alter text are separated by Environment.NewLine, so
        /// expected texts are built the same way.
        /// </summary>
        private static string Lines(params string[] statements) => string.Join(Environment.NewLine, statements);

        [Fact]
        public void ANewUsersDdlCreatesItWithItsQuota_ThenGrantsItsRoleAndSystemPrivilege()
        {
            var user = (OracleUser)Open().CreateObject("User");
            user.Name = "Anna";
            user.Password = "s3cret";
            user.DefaultTablespace = "USERS";
            // 10 * 1024 * 1024 bytes is 10485760, which the DDL writes as 10M.
            user.TablespaceQuotas.Add(new TablespaceQuota("USERS", 10 * 1024 * 1024));
            // The role is granted but not default, and since no role stays default, a closing
            // DEFAULT ROLE NONE is expected.
            user.RolePrivileges.Add(new OracleUserRolePrivilege("CONNECT", string.Empty, false) { IsDefault = false });
            user.SystemPrivileges.Add(new Privilege("CREATE SESSION", string.Empty, true));

            // The mixed-case name and the password are quoted. GRANT statements follow CREATE
            // USER, and DEFAULT ROLE comes last, once the role is granted.
            Assert.Equal(Lines("CREATE USER \"Anna\" IDENTIFIED BY \"s3cret\" DEFAULT TABLESPACE USERS QUOTA 10M ON USERS;",
                "GRANT CONNECT TO \"Anna\";",
                "GRANT CREATE SESSION TO \"Anna\" WITH ADMIN OPTION;",
                "ALTER USER \"Anna\" DEFAULT ROLE NONE;"), user.GetAlterText(null));
        }

        [Fact]
        public void AChangedProfileLimitIsAlteredAlone_TheVerifyFunctionAsAName()
        {
            OracleSecurity security = Open();
            var profile = (OracleProfile)security.Profiles["APP"];
            profile.Load();
            Assert.Equal("180", profile.PasswordLifeTime);
            // CONNECT_TIME has no row in DBA_PROFILES, yet it reads as DEFAULT.
            Assert.Equal("DEFAULT", profile.ConnectTime);

            var edited = (OracleProfile)profile.Clone();
            edited.PasswordLifeTime = "90";
            edited.PasswordVerifyFunction = "ora12c_verify_function";

            // Only the two changed limits appear, and the verify function is written as a bare
            // name in upper case.
            Assert.Equal("ALTER PROFILE APP LIMIT PASSWORD_LIFE_TIME 90 PASSWORD_VERIFY_FUNCTION ORA12C_VERIFY_FUNCTION;", edited.GetAlterText(profile));
            // The CREATE text leaves out the limits that are DEFAULT or absent, here IDLE_TIME and
            // CONNECT_TIME. It keeps the NULL verify function and has no semicolon.
            Assert.Equal("CREATE PROFILE APP LIMIT SESSIONS_PER_USER 4 PASSWORD_LIFE_TIME 180 PASSWORD_VERIFY_FUNCTION NULL", profile.GetCreateStatements()[0]);
        }

        [Fact]
        public void ALoadedUsersRevokedObjectPrivilegeIsRevoked_ARevokedColumnOnTheTableWithTheOthersGrantedAgain()
        {
            OracleSecurity security = Open();
            var user = (OracleUser)security.Users["ANNA"];
            user.Load();
            var dept = new DbObjectReference("HR", "DEPT", null, "Table", null);
            // The privilege is found by its name and object reference, and the object's type comes
            // from the ALL_OBJECTS row.
            Assert.Equal("Table", ((DbObjectReference)user.ObjectPrivileges[user.ObjectPrivileges.IndexOf("SELECT", dept)].DbObject).ObjectType);
            // MAX_BYTES -1 is kept as -1 rather than converted.
            Assert.Equal(-1, user.TablespaceQuotas["USERS"].Quota);
            // A loaded user compared with its unchanged clone yields no DDL.
            Assert.Equal(string.Empty, user.GetAlterText(user.Clone()));

            var edited = (OracleUser)user.Clone();
            edited.ObjectPrivileges.RemoveAt(edited.ObjectPrivileges.IndexOf("SELECT", dept));
            // Removing one table privilege gives a single REVOKE; the loaded upper-case name is
            // written without quotes.
            Assert.Equal("REVOKE SELECT ON HR.DEPT FROM ANNA;", edited.GetAlterText(user));

            edited.ObjectPrivileges.RemoveAt(edited.ObjectPrivileges.IndexOf("UPDATE", new DbObjectReference("HR", "DEPT", "DNAME", "Column", "Table")));
            edited.ObjectPrivileges[edited.ObjectPrivileges.IndexOf("DELETE", dept)].AdminOption = false;
            edited.AccountLocked = true;
            // Worked through, the account change comes first. DELETE loses its grant option
            // through a REVOKE followed by a plain GRANT. Dropping UPDATE on DNAME revokes UPDATE
            // on the whole table, then grants it back on the remaining DEPTNO column.
            Assert.Equal(Lines("ALTER USER ANNA ACCOUNT LOCK;",
                "REVOKE SELECT ON HR.DEPT FROM ANNA;",
                "REVOKE DELETE ON HR.DEPT FROM ANNA;",
                "REVOKE UPDATE ON HR.DEPT FROM ANNA;",
                "GRANT DELETE ON HR.DEPT TO ANNA;",
                "GRANT UPDATE (DEPTNO) ON HR.DEPT TO ANNA;"), edited.GetAlterText(user));
        }
    }
}
