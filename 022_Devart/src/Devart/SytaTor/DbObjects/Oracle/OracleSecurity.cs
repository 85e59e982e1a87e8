using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Security;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A connection's users, roles and profiles (read from the DBA_ views the first time they are
  /// asked for; each object reads its grants on Load), with what their editors list: system
  /// privileges, tablespaces, schemas and their objects.
  /// </summary>
  public class OracleSecurity : ISecurityObject
  {
    private const string PublicName = "PUBLIC";

    private readonly IIocContainer container;
    private List<string> systemPrivileges;
    private List<string> tablespaces;

    public OracleSecurity(IIocContainer container, IDataConnectionSupport connectionSupport)
    {
      this.container = container;
      ConnectionSupport = connectionSupport;
      Users = new DbObjectCollection(null, "User", connectionSupport.ServerInformation, LoadUsers);
      Roles = new DbObjectCollection(null, "DatabaseRole", connectionSupport.ServerInformation, LoadRoles);
      Profiles = new DbObjectCollection(null, "Profile", connectionSupport.ServerInformation, LoadProfiles);
    }

    public IDataConnectionSupport ConnectionSupport { get; }

    /// <summary>
    /// The users, PUBLIC among them.
    /// </summary>
    public DbObjectCollection Users { get; }

    public DbObjectCollection Roles { get; }

    public DbObjectCollection Profiles { get; }

    public IEnumerable<DbObjectCollection> Collections => new[] { Users, Roles, Profiles };

    /// <summary>
    /// The names of the server's system privileges (SYSTEM_PRIVILEGE_MAP).
    /// </summary>
    public IEnumerable<string> SystemPrivileges
    {
      get
      {
        if (systemPrivileges == null)
        {
          systemPrivileges = ReadNames("SELECT NAME FROM sys.system_privilege_map ORDER BY NAME");
        }
        return systemPrivileges;
      }
    }

    /// <summary>
    /// The tablespaces a user's default, temporary tablespace or quota can be on (not the undo
    /// ones).
    /// </summary>
    public ICollection<string> Tablespaces
    {
      get
      {
        if (tablespaces == null)
        {
          tablespaces = ReadNames("SELECT TABLESPACE_NAME FROM sys.dba_tablespaces WHERE CONTENTS <> 'UNDO' ORDER BY TABLESPACE_NAME");
        }
        return tablespaces;
      }
    }

    /// <summary>
    /// Forgets what was read: the objects and lists are read again when next asked for.
    /// </summary>
    public void Refresh()
    {
      Users.Refresh();
      Roles.Refresh();
      Profiles.Refresh();
      systemPrivileges = null;
      tablespaces = null;
    }

    /// <summary>
    /// A new object, named "", to be created: a user by password, a role not identified, a
    /// profile with every limit DEFAULT.
    /// </summary>
    public IDbObject CreateObject(string objectType)
    {
      DbObject dbObject;
      switch (objectType)
      {
        case "User":
          dbObject = new OracleUser(container, string.Empty, ConnectionSupport, ConnectionSupport.ServerInformation) { Authentication = Authentications.Password };
          break;
        case "DatabaseRole":
          dbObject = new OracleRole(container, string.Empty, ConnectionSupport, ConnectionSupport.ServerInformation) { Authentication = Authentications.NotAuthenticated };
          break;
        case "Profile":
          dbObject = new OracleProfile(container, string.Empty, ConnectionSupport, ConnectionSupport.ServerInformation);
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(objectType), objectType, null);
      }
      dbObject.IsNotCreated = true;
      return dbObject;
    }

    public IList<string> GetSchemaNames()
    {
      return ReadNames("SELECT USERNAME FROM sys.all_users ORDER BY USERNAME");
    }

    /// <summary>
    /// The schema's objects that privileges are granted on, typed as the object nodes name them
    /// ("Table", "MaterializedView", "ObjectType", …); a materialized view's table is left out.
    /// </summary>
    public IList<DbObjectReference> GetSchemaObjects(string schema)
    {
      var objects = new List<DbObjectReference>();
      QueryHelper.ExecuteReader(ConnectionSupport,
        "SELECT OBJECT_NAME, OBJECT_TYPE FROM sys.all_objects WHERE OWNER = :owner"
        + " AND OBJECT_TYPE IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'TYPE', 'SYNONYM')"
        + " AND OBJECT_NAME NOT LIKE 'BIN$%'"
        + " AND NOT (OBJECT_TYPE = 'TABLE' AND OBJECT_NAME IN (SELECT MVIEW_NAME FROM sys.all_mviews WHERE OWNER = :owner))"
        + " ORDER BY OBJECT_TYPE, OBJECT_NAME", reader =>
        {
          while (reader.Read())
          {
            objects.Add(new DbObjectReference(schema, reader.GetString(0), null, ExplorerItem.ToItemType(reader.GetString(1)), null));
          }
        }, null, ("owner", schema));
      return objects;
    }

    /// <summary>
    /// The columns of a table or view, as objects of type "Column" owned by its type.
    /// </summary>
    public IList<DbObjectReference> GetColumns(DbObjectReference table)
    {
      var columns = new List<DbObjectReference>();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT COLUMN_NAME FROM sys.all_tab_columns WHERE OWNER = :owner AND TABLE_NAME = :name ORDER BY COLUMN_ID", reader =>
      {
        while (reader.Read())
        {
          columns.Add(new DbObjectReference(table.Schema, table.Name, reader.GetString(0), "Column", table.ObjectType));
        }
      }, null, ("owner", table.Schema), ("name", table.Name));
      return columns;
    }

    /// <summary>
    /// Runs the statements on the connection, in order.
    /// </summary>
    public void Execute(IEnumerable<string> statements)
    {
      foreach (string statement in statements)
      {
        QueryHelper.ExecuteNonQuery(ConnectionSupport, statement, null);
      }
    }

    private IEnumerable<DbObject> LoadUsers()
    {
      var users = new List<DbObject>();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT * FROM sys.dba_users ORDER BY USERNAME", reader =>
      {
        while (reader.Read())
        {
          var user = new OracleUser(container, reader.GetString(reader.GetOrdinal("USERNAME")), ConnectionSupport, ConnectionSupport.ServerInformation);
          user.ReadProperties(reader);
          users.Add(user);
        }
      }, null);
      if (!users.Any(user => user.Name == PublicName))
      {
        users.Add(new OracleUser(container, PublicName, ConnectionSupport, ConnectionSupport.ServerInformation));
      }
      return users;
    }

    private IEnumerable<DbObject> LoadRoles()
    {
      var roles = new List<DbObject>();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT * FROM sys.dba_roles ORDER BY ROLE", reader =>
      {
        while (reader.Read())
        {
          var role = new OracleRole(container, reader.GetString(reader.GetOrdinal("ROLE")), ConnectionSupport, ConnectionSupport.ServerInformation);
          role.ReadProperties(reader);
          roles.Add(role);
        }
      }, null);
      return roles;
    }

    private IEnumerable<DbObject> LoadProfiles()
    {
      var profiles = new List<DbObject>();
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT PROFILE, RESOURCE_NAME, \"LIMIT\" FROM sys.dba_profiles ORDER BY PROFILE", reader =>
      {
        OracleProfile profile = null;
        while (reader.Read())
        {
          if (profile == null || profile.Name != reader.GetString(0))
          {
            profile = new OracleProfile(container, reader.GetString(0), ConnectionSupport, ConnectionSupport.ServerInformation);
            profiles.Add(profile);
          }
          profile.ReadLimit(reader.GetString(1), reader.IsDBNull(2) ? null : reader.GetString(2));
        }
      }, null);
      return profiles;
    }

    private List<string> ReadNames(string sql)
    {
      var names = new List<string>();
      QueryHelper.ExecuteReader(ConnectionSupport, sql, reader =>
      {
        while (reader.Read())
        {
          names.Add(reader.GetString(0));
        }
      }, null);
      return names;
    }
  }
}
