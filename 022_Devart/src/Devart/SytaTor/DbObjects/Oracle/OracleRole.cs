/*
 * Represents a role for the security tools. Loading reads its DBA_ROLES row to work out how it is
 * authenticated, then loads its grants through the privilege-group code. Scripts are built from
 * Authentication and Password: CREATE adds an IDENTIFIED clause unless the role is not
 * authenticated. ALTER emits ALTER ROLE only when the authentication clause must change, then adds
 * the grant changes measured against the original.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Devart.Shell;
using Devart.SytaTor.Security;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle role (DBA_ROLES) with its grants.
  /// </summary>
  public class OracleRole : OraclePrivilegeGroup
  {
    public OracleRole(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public override string ObjectType => "DatabaseRole";

    /// <summary>
    /// DBA_ROLES' text of how the role is enabled (NO, YES, EXTERNAL, GLOBAL).
    /// </summary>
    public string PasswordRequired { get; private set; }

    /// <summary>
    /// Granted roles are never marked default for a role; CreateRolePrivilege also ignores
    /// isDefault.
    /// </summary>
    public override bool CanRolesBeDefault => false;

    public override DbObject Clone()
    {
      // Builds a fresh instance and copies the privileges onto it, then copies PasswordRequired
      // explicitly.
      OracleRole clone = CopyPrivilegesTo(new OracleRole(Container, Name, ConnectionSupport, ServerInformation));
      clone.PasswordRequired = PasswordRequired;
      return clone;
    }

    public override IList<string> GetCreateStatements()
    {
      var statements = new List<string>();
      statements.Add("CREATE ROLE " + Quote(Name) + (Authentication == Authentications.NotAuthenticated ? string.Empty : " " + Identification()));
      AddGrantStatements(statements, null);
      return statements;
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      var before = original as OracleRole;
      if (IsNotCreated || before == null)
      {
        return GetCreateStatements();
      }
      var statements = new List<string>();
      // Password authentication is set, or changed, only with a password.
      if (Authentication == Authentications.Password ? Password != null : Authentication != before.Authentication)
      {
        // For example, External before and Global now emits ALTER ROLE name IDENTIFIED GLOBALLY.
        // Password both before and now with a null Password emits nothing, while a non-null
        // Password always re-issues IDENTIFIED BY.
        statements.Add("ALTER ROLE " + Quote(Name) + " " + Identification());
      }
      AddGrantStatements(statements, before);
      return statements;
    }

    public override string GetDropStatement()
    {
      return "DROP ROLE " + Quote(Name);
    }

    /// <summary>
    /// Takes the role's authentication from a row of DBA_ROLES.
    /// </summary>
    internal void ReadProperties(IDataRecord record)
    {
      PasswordRequired = OracleDbObjectUtils.GetString(record, "PASSWORD_REQUIRED");
      // Matching ignores case. GLOBAL counts as Global only when the server reports
      // SupportsUserAuthentication; otherwise it, like NO or any other value, falls back to
      // NotAuthenticated.
      if (string.Equals(PasswordRequired, "YES", StringComparison.OrdinalIgnoreCase))
      {
        Authentication = Authentications.Password;
      }
      else if (string.Equals(PasswordRequired, "EXTERNAL", StringComparison.OrdinalIgnoreCase))
      {
        Authentication = Authentications.External;
      }
      else if (string.Equals(PasswordRequired, "GLOBAL", StringComparison.OrdinalIgnoreCase) && ServerInformation.IsPropertySupported("SupportsUserAuthentication"))
      {
        Authentication = Authentications.Global;
      }
      else
      {
        Authentication = Authentications.NotAuthenticated;
      }
    }

    protected override Privilege CreateRolePrivilege(string role, bool adminOption, bool isDefault)
    {
      // Keeps the admin option and leaves the grant's second field empty; isDefault is not used.
      return new Privilege(role, string.Empty, adminOption);
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT * FROM sys.dba_roles WHERE ROLE = :name", reader =>
      {
        if (reader.Read())
        {
          ReadProperties(reader);
        }
      }, null, ("name", Name));
      // ReadProperties runs only when a row is found, but LoadPrivileges runs either way.
      LoadPrivileges();
    }

    private string Identification()
    {
      switch (Authentication)
      {
        case Authentications.Password:
          // Puts Password between double quotes exactly as it stands.
          return "IDENTIFIED BY \"" + Password + "\"";
        case Authentications.External:
          return "IDENTIFIED EXTERNALLY";
        case Authentications.Global:
          return "IDENTIFIED GLOBALLY";
        default:
          return "NOT IDENTIFIED";
      }
    }
  }
}
