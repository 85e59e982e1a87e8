using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Security;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle user or role: how it is authenticated and the roles, system and object privileges
  /// granted to it (DBA_ROLE_PRIVS, DBA_SYS_PRIVS, DBA_TAB_PRIVS, DBA_COL_PRIVS).
  /// </summary>
  public abstract class OraclePrivilegeGroup : DbPrincipal, IOraclePrivilegeGroup
  {
    /// <summary>
    /// The object types whose grants the catalog names by owner and name; of a materialized view
    /// and its table of the same name, MIN gives the materialized view.
    /// </summary>
    private const string GrantedObjectType = "(SELECT MIN(o.OBJECT_TYPE) FROM sys.dba_objects o WHERE o.OWNER = p.OWNER AND o.OBJECT_NAME = p.TABLE_NAME"
      + " AND o.OBJECT_TYPE IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'TYPE', 'SYNONYM')) AS OBJECT_TYPE";

    private PrivilegeCollection systemPrivileges = new PrivilegeCollection();
    private PrivilegeCollection objectPrivileges = new PrivilegeCollection();
    private PrivilegeCollection rolePrivileges = new PrivilegeCollection();

    protected OraclePrivilegeGroup(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public Authentications Authentication { get; set; }

    public override PrivilegeCollection SystemPrivileges => systemPrivileges;

    public override PrivilegeCollection ObjectPrivileges => objectPrivileges;

    public PrivilegeCollection RolePrivileges => rolePrivileges;

    public abstract bool CanRolesBeDefault { get; }

    protected string Quote(params string[] names) => OracleDbObjectUtils.Quote(Container, names);

    /// <summary>
    /// A granted role as the catalog gives it.
    /// </summary>
    protected abstract Privilege CreateRolePrivilege(string role, bool adminOption, bool isDefault);

    /// <summary>
    /// Reads the grants to this user or role.
    /// </summary>
    protected void LoadPrivileges()
    {
      systemPrivileges.Clear();
      rolePrivileges.Clear();
      objectPrivileges.Clear();
      Read("SELECT PRIVILEGE, ADMIN_OPTION FROM sys.dba_sys_privs WHERE GRANTEE = :grantee ORDER BY PRIVILEGE",
        reader => systemPrivileges.Add(new Privilege(reader.GetString(0), string.Empty, IsYes(reader, 1))));
      Read("SELECT GRANTED_ROLE, ADMIN_OPTION, DEFAULT_ROLE FROM sys.dba_role_privs WHERE GRANTEE = :grantee ORDER BY GRANTED_ROLE",
        reader => rolePrivileges.Add(CreateRolePrivilege(reader.GetString(0), IsYes(reader, 1), IsYes(reader, 2))));
      Read("SELECT p.OWNER, p.TABLE_NAME, NULL AS COLUMN_NAME, p.PRIVILEGE, p.GRANTABLE, " + GrantedObjectType
        + " FROM sys.dba_tab_privs p WHERE p.GRANTEE = :grantee ORDER BY p.OWNER, p.TABLE_NAME, p.PRIVILEGE", ReadObjectPrivilege);
      Read("SELECT p.OWNER, p.TABLE_NAME, p.COLUMN_NAME, p.PRIVILEGE, p.GRANTABLE, " + GrantedObjectType
        + " FROM sys.dba_col_privs p WHERE p.GRANTEE = :grantee ORDER BY p.OWNER, p.TABLE_NAME, p.COLUMN_NAME, p.PRIVILEGE", ReadObjectPrivilege);
    }

    /// <summary>
    /// Gives the copy this one's authentication, password and grants (copied) and its state.
    /// </summary>
    protected T CopyPrivilegesTo<T>(T clone) where T : OraclePrivilegeGroup
    {
      clone.Authentication = Authentication;
      clone.Password = Password;
      clone.systemPrivileges = systemPrivileges.Clone();
      clone.objectPrivileges = objectPrivileges.Clone();
      clone.rolePrivileges = rolePrivileges.Clone();
      return CopyStateTo(clone);
    }

    /// <summary>
    /// Adds the REVOKEs, then the GRANTs that turn original's grants into these (every grant
    /// when original is null), then a user's DEFAULT ROLE when its default roles changed. A
    /// dropped admin (grant) option is a revoke and a grant; a column privilege is revoked on
    /// its table, whose other columns are granted again.
    /// </summary>
    protected void AddGrantStatements(List<string> statements, OraclePrivilegeGroup original)
    {
      string grantee = Quote(Name);
      var revokes = new List<string>();
      var grants = new List<string>();
      var regrantedRoles = new HashSet<string>();
      AddDifferences(rolePrivileges, original?.rolePrivileges, p => Quote(p.Name), " WITH ADMIN OPTION", grantee, revokes, grants, regrantedRoles);
      AddDifferences(systemPrivileges, original?.systemPrivileges, p => p.Name, " WITH ADMIN OPTION", grantee, revokes, grants, null);
      AddDifferences(objectPrivileges.Where(p => !IsColumnPrivilege(p)), original?.objectPrivileges.Where(p => !IsColumnPrivilege(p)),
        p => p.Name + " ON " + ObjectName(p), " WITH GRANT OPTION", grantee, revokes, grants, null);
      AddColumnDifferences(original, grantee, revokes, grants);
      statements.AddRange(revokes);
      statements.AddRange(grants);
      if (CanRolesBeDefault && DefaultRolesChanged(original, regrantedRoles))
      {
        statements.Add("ALTER USER " + grantee + " DEFAULT ROLE " + DefaultRoles());
      }
    }

    private void Read(string sql, ReaderReadDelegate read)
    {
      QueryHelper.ExecuteReader(ConnectionSupport, sql, reader =>
      {
        while (reader.Read())
        {
          read(reader);
        }
      }, null, ("grantee", Name));
    }

    private void ReadObjectPrivilege(IDataReader reader)
    {
      string column = reader.IsDBNull(2) ? null : reader.GetString(2);
      string type = reader.IsDBNull(5) ? null : ExplorerItem.ToItemType(reader.GetString(5));
      var dbObject = column == null
        ? new DbObjectReference(reader.GetString(0), reader.GetString(1), null, type, null)
        : new DbObjectReference(reader.GetString(0), reader.GetString(1), column, "Column", type);
      objectPrivileges.Add(new Privilege(reader.GetString(3), string.Empty, dbObject, IsYes(reader, 4)));
    }

    private static bool IsYes(IDataRecord record, int index)
    {
      return !record.IsDBNull(index) && record.GetString(index) == "YES";
    }

    private static bool IsColumnPrivilege(Privilege privilege)
    {
      return (privilege.DbObject as DbObjectReference)?.Column != null;
    }

    private string ObjectName(Privilege privilege)
    {
      var reference = privilege.DbObject as DbObjectReference;
      return reference == null ? privilege.DbObject.FullName : Quote(reference.Schema, reference.Name);
    }

    private static void AddDifferences(IEnumerable<Privilege> current, IEnumerable<Privilege> original, System.Func<Privilege, string> what, string option,
      string grantee, List<string> revokes, List<string> grants, HashSet<string> regranted)
    {
      List<Privilege> originals = original?.ToList() ?? new List<Privilege>();
      List<Privilege> currents = current.ToList();
      foreach (Privilege privilege in originals)
      {
        if (!currents.Any(p => p.Matches(privilege.Name, privilege.DbObject)))
        {
          revokes.Add("REVOKE " + what(privilege) + " FROM " + grantee);
        }
      }
      foreach (Privilege privilege in currents)
      {
        Privilege before = originals.FirstOrDefault(p => p.Matches(privilege.Name, privilege.DbObject));
        if (before != null && before.AdminOption == privilege.AdminOption)
        {
          continue;
        }
        if (before != null && before.AdminOption)
        {
          revokes.Add("REVOKE " + what(privilege) + " FROM " + grantee);
          regranted?.Add(privilege.Name);
        }
        grants.Add("GRANT " + what(privilege) + " TO " + grantee + (privilege.AdminOption ? option : string.Empty));
      }
    }

    private void AddColumnDifferences(OraclePrivilegeGroup original, string grantee, List<string> revokes, List<string> grants)
    {
      List<Privilege> currents = objectPrivileges.Where(IsColumnPrivilege).ToList();
      List<Privilege> originals = original?.objectPrivileges.Where(IsColumnPrivilege).ToList() ?? new List<Privilege>();
      foreach (var key in currents.Concat(originals).Select(p => new { p.Name, Table = ObjectName(p) }).Distinct())
      {
        List<Privilege> now = currents.Where(p => p.Name == key.Name && ObjectName(p) == key.Table).ToList();
        List<Privilege> before = originals.Where(p => p.Name == key.Name && ObjectName(p) == key.Table).ToList();
        // Oracle revokes a column privilege only on the whole table.
        bool lost = before.Any(b => !now.Any(p => p.Matches(b.Name, b.DbObject) && (p.AdminOption || !b.AdminOption)));
        if (lost)
        {
          revokes.Add("REVOKE " + key.Name + " ON " + key.Table + " FROM " + grantee);
        }
        IEnumerable<Privilege> granted = lost ? now : now.Where(p => !before.Any(b => b.Matches(p.Name, p.DbObject) && (b.AdminOption || !p.AdminOption)));
        foreach (var withOption in granted.GroupBy(p => p.AdminOption))
        {
          string columns = string.Join(", ", withOption.Select(p => Quote(((DbObjectReference)p.DbObject).Column)));
          grants.Add("GRANT " + key.Name + " (" + columns + ") ON " + key.Table + " TO " + grantee + (withOption.Key ? " WITH GRANT OPTION" : string.Empty));
        }
      }
    }

    /// <summary>
    /// Whether a granted role's default option differs from what the grants leave it: a role
    /// granted (again) is a default one, a kept one stays as it was.
    /// </summary>
    private bool DefaultRolesChanged(OraclePrivilegeGroup original, HashSet<string> regranted)
    {
      foreach (Privilege role in rolePrivileges)
      {
        Privilege before = original?.rolePrivileges.FirstOrDefault(p => p.Matches(role.Name, null));
        bool expected = before == null || regranted.Contains(role.Name) || before.IsDefault;
        if (role.IsDefault != expected)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// ALL, NONE, ALL EXCEPT the others or the default ones, whichever lists fewer.
    /// </summary>
    private string DefaultRoles()
    {
      List<string> defaults = rolePrivileges.Where(p => p.IsDefault).Select(p => Quote(p.Name)).ToList();
      List<string> others = rolePrivileges.Where(p => !p.IsDefault).Select(p => Quote(p.Name)).ToList();
      if (others.Count == 0)
      {
        return "ALL";
      }
      if (defaults.Count == 0)
      {
        return "NONE";
      }
      return others.Count < defaults.Count ? "ALL EXCEPT " + string.Join(", ", others) : string.Join(", ", defaults);
    }
  }
}
