/*
 * Acts as the root of one schema's object tree. DescribeGroup lists names for a group from
 * ALL_OBJECTS or ALL_MVIEW_LOGS, then builds each object through CreateObject and loads it. The
 * User and DatabaseRole groups instead go through the security model to find grantees on the
 * schema's objects. DescribeObject checks that the object exists with a COUNT before creating and
 * loading it. ReadColumns is a shared helper that builds column models in three passes (columns,
 * identity, comments), matched by name. The schema itself adds no create or alter script, and
 * dropping it drops the user with CASCADE.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle schema (the user of that name): its objects, read from the catalog by group (the
  /// object nodes' types); for permissions, the users and roles granted privileges on them.
  /// </summary>
  public class OracleSchema : DbDatabase
  {
    /// <summary>
    /// Group names that map directly to an ALL_OBJECTS OBJECT_TYPE. MaterializedViewLog, User and
    /// DatabaseRole are absent because they are read from other views.
    /// </summary>
    private static readonly Dictionary<string, string> CatalogTypes = new Dictionary<string, string>
    {
      { "Table", "TABLE" }, { "View", "VIEW" }, { "Sequence", "SEQUENCE" }, { "Synonym", "SYNONYM" }, { "Procedure", "PROCEDURE" },
      { "Function", "FUNCTION" }, { "Package", "PACKAGE" }, { "PackageBody", "PACKAGE BODY" }, { "Trigger", "TRIGGER" },
      { "ObjectType", "TYPE" }, { "TypeBody", "TYPE BODY" }, { "Index", "INDEX" }
    };

    public OracleSchema(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public override string ObjectType => "Schema";

    public override DbObject Clone()
    {
      return CopyStateTo(new OracleSchema(Container, Name, ConnectionSupport, ServerInformation));
    }

    /// <summary>
    /// A schema is its user's (the Security Manager makes users): it has nothing of its own to
    /// create.
    /// </summary>
    public override IList<string> GetCreateStatements()
    {
      return new List<string>();
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      return new List<string>();
    }

    public override string GetDropStatement()
    {
      // CASCADE also drops every object the user owns, so this removes the whole schema.
      return "DROP USER " + OracleDbObjectUtils.Quote(Container, Name) + " CASCADE";
    }

    /// <summary>
    /// The objects of the group ("Table", "View", "Sequence", "Synonym", "Procedure", "Function",
    /// "Package", "PackageBody", "Trigger", "ObjectType", "TypeBody", "Index", "MaterializedViewLog";
    /// "User" and "DatabaseRole": those granted privileges on the schema's objects), loaded; none
    /// for another group. Objects of names the server made (SYS_…) and dropped ones (BIN$…) are
    /// left out.
    /// </summary>
    public override IList<IDbObject> DescribeGroup(string groupName)
    {
      var names = new List<string>();
      string sql;
      // A group found here is read from ALL_OBJECTS, filtered by type. Otherwise type stays null,
      // and the parameter list below depends on that.
      if (CatalogTypes.TryGetValue(groupName, out string type))
      {
        sql = "SELECT OBJECT_NAME FROM ALL_OBJECTS WHERE OWNER = :owner AND OBJECT_TYPE = :type AND GENERATED = 'N' AND OBJECT_NAME NOT LIKE 'BIN$%' ORDER BY OBJECT_NAME";
      }
      else if (groupName == "MaterializedViewLog")
      {
        sql = "SELECT MASTER FROM ALL_MVIEW_LOGS WHERE LOG_OWNER = :owner ORDER BY MASTER";
      }
      else if (groupName == "User" || groupName == "DatabaseRole")
      {
        return DescribePrincipals(groupName);
      }
      else
      {
        return new List<IDbObject>();
      }
      // All names are gathered before any object is loaded, so no object runs its own queries
      // while this reader's callback is active. The type parameter is bound only when the SQL uses
      // it, because the MaterializedViewLog query has no :type.
      QueryHelper.ExecuteReader(ConnectionSupport, sql, reader =>
      {
        while (reader.Read())
        {
          names.Add(reader.GetString(0));
        }
      }, null, type == null ? new[] { ("owner", (object)Name) } : new[] { ("owner", (object)Name), ("type", (object)type) });
      var objects = new List<IDbObject>();
      foreach (string name in names)
      {
        DbObject dbObject = CreateObject(groupName, name);
        // Each object is loaded right away, so a group costs one full load per name.
        dbObject.Load();
        objects.Add(dbObject);
      }
      return objects;
    }

    /// <summary>
    /// The object of a type DescribeGroup reads, loaded; null when the schema has no such object.
    /// NotSupportedException for another type.
    /// </summary>
    public override DbObject DescribeObject(string objectType, string name)
    {
      // CreateObject decides which types are supported; a null from it becomes
      // NotSupportedException before any query runs.
      DbObject dbObject = CreateObject(objectType, name) ?? throw new NotSupportedException(objectType);
      // Any type not in CatalogTypes is checked against ALL_MVIEW_LOGS, where name is matched as
      // the master table.
      object count = CatalogTypes.TryGetValue(objectType, out string type)
        ? QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT COUNT(*) FROM ALL_OBJECTS WHERE OWNER = :owner AND OBJECT_NAME = :name AND OBJECT_TYPE = :type", null,
          ("owner", Name), ("name", name), ("type", type))
        : QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT COUNT(*) FROM ALL_MVIEW_LOGS WHERE LOG_OWNER = :owner AND MASTER = :name", null, ("owner", Name), ("name", name));
      // Convert accepts whatever numeric type the scalar arrives as. A count of zero means no such
      // object, and null is returned without loading.
      if (Convert.ToInt32(count, CultureInfo.InvariantCulture) == 0)
      {
        return null;
      }
      dbObject.Load();
      return dbObject;
    }

    /// <summary>
    /// The columns of a table or view (ALL_TAB_COLS, the server's own hidden ones left out), with
    /// their identity (ALL_TAB_IDENTITY_COLS) and comments.
    /// </summary>
    internal static List<OracleColumn> ReadColumns(IDataConnectionSupport connectionSupport, string owner, string table)
    {
      var columns = new List<OracleColumn>();
      // The same owner and table parameters serve all three queries.
      var parameters = new[] { ("owner", (object)owner), ("name", (object)table) };
      // Ordering by COLUMN_ID and then INTERNAL_COLUMN_ID puts hidden columns, which have no
      // COLUMN_ID, after the visible ones, in internal order.
      QueryHelper.ExecuteReader(connectionSupport, "SELECT COLUMN_NAME, DATA_TYPE, DATA_TYPE_OWNER, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, CHAR_LENGTH, CHAR_USED,"
        + " NULLABLE, DATA_DEFAULT, HIDDEN_COLUMN, VIRTUAL_COLUMN, USER_GENERATED FROM ALL_TAB_COLS WHERE OWNER = :owner AND TABLE_NAME = :name"
        + " ORDER BY COLUMN_ID, INTERNAL_COLUMN_ID", reader =>
      {
        while (reader.Read())
        {
          // Skips only columns the server made for its own use, so hidden columns created by users
          // are still kept and flagged.
          if (OracleDbObjectUtils.GetString(reader, "USER_GENERATED") == "NO")
          {
            continue;
          }
          // Missing numbers become defaults: DATA_LENGTH becomes -1 and CHAR_LENGTH becomes 0,
          // while precision and scale stay null. For example, an unconstrained NUMBER keeps null
          // for both precision and scale.
          var type = new OracleColumnType(OracleDbObjectUtils.GetString(reader, "DATA_TYPE"), OracleDbObjectUtils.GetString(reader, "DATA_TYPE_OWNER"),
            Int(reader, "DATA_LENGTH") ?? -1, Int(reader, "DATA_PRECISION"), Int(reader, "DATA_SCALE"), Int(reader, "CHAR_LENGTH") ?? 0,
            OracleDbObjectUtils.GetString(reader, "CHAR_USED"));
          columns.Add(new OracleColumn(reader.GetString(0), type)
          {
            Nullable = OracleDbObjectUtils.GetString(reader, "NULLABLE") != "N",
            DefaultValue = OracleDbObjectUtils.GetText(reader, "DATA_DEFAULT"),
            IsHidden = OracleDbObjectUtils.GetString(reader, "HIDDEN_COLUMN") == "YES",
            IsVirtual = OracleDbObjectUtils.GetString(reader, "VIRTUAL_COLUMN") == "YES"
          });
        }
      }, null, parameters);
      QueryHelper.ExecuteReader(connectionSupport, "SELECT COLUMN_NAME, GENERATION_TYPE, IDENTITY_OPTIONS FROM ALL_TAB_IDENTITY_COLS WHERE OWNER = :owner AND TABLE_NAME = :name", reader =>
      {
        while (reader.Read())
        {
          // Identity and comment rows attach by exact name; a row for a skipped column finds no
          // match and is ignored.
          OracleColumn column = columns.Find(c => c.Name == reader.GetString(0));
          if (column != null)
          {
            string generation = OracleDbObjectUtils.GetString(reader, "GENERATION_TYPE");
            // ALWAYS maps to Always. Any other value maps by nullability: a nullable column gets
            // ByDefault and a NOT NULL column gets ByDefaultOnNull. This relies on Nullable
            // already being set, which the first pass does.
            column.IdentityInfo = new OracleIdentityInfo(generation == "ALWAYS" ? OracleIdentityGenerationType.Always
              : column.Nullable ? OracleIdentityGenerationType.ByDefault : OracleIdentityGenerationType.ByDefaultOnNull, OracleDbObjectUtils.GetString(reader, "IDENTITY_OPTIONS"));
            // An identity column's default is its sequence's NEXTVAL, which the identity clause makes.
            column.DefaultValue = null;
          }
        }
      }, null, parameters);
      QueryHelper.ExecuteReader(connectionSupport, "SELECT COLUMN_NAME, COMMENTS FROM ALL_COL_COMMENTS WHERE OWNER = :owner AND TABLE_NAME = :name AND COMMENTS IS NOT NULL", reader =>
      {
        while (reader.Read())
        {
          OracleColumn column = columns.Find(c => c.Name == reader.GetString(0));
          if (column != null)
          {
            column.Comment = reader.GetString(1);
          }
        }
      }, null, parameters);
      return columns;
    }

    /// <summary>
    /// The schema has no properties of its own to read; its contents are read per group when asked.
    /// </summary>
    protected override void LoadInternal()
    {
    }

    private DbObject CreateObject(string objectType, string name)
    {
      switch (objectType)
      {
        case "Table":
          return new OracleTable(Container, Name, name, ConnectionSupport, ServerInformation);
        case "View":
          return new OracleView(Container, Name, name, ConnectionSupport, ServerInformation);
        case "Sequence":
          return new OracleSequence(Container, Name, name, ConnectionSupport, ServerInformation);
        case "Synonym":
          return new OracleSynonym(Container, Name, name, ConnectionSupport, ServerInformation);
        case "MaterializedViewLog":
          return new OracleMaterializedViewLog(Container, Name, name, ConnectionSupport, ServerInformation);
        case "Index":
          return new OracleIndexObject(Container, Name, name, ConnectionSupport, ServerInformation);
        default:
          // Remaining types become source objects when OracleSourceObject accepts them. Otherwise
          // the result is null, which DescribeObject reports as unsupported.
          return OracleSourceObject.IsSourceType(objectType) ? new OracleSourceObject(Container, Name, name, objectType, ConnectionSupport, ServerInformation) : null;
      }
    }

    /// <summary>
    /// The users (or roles) granted privileges on the schema's objects, with their grants read.
    /// </summary>
    private IList<IDbObject> DescribePrincipals(string groupName)
    {
      // A fresh security model is built on each call. Grantees are looked up in its Users or Roles
      // collection, so a grantee missing from the chosen collection (for example, a role when
      // listing users) is skipped.
      var security = new OracleSecurity(Container, ConnectionSupport);
      var grantees = new List<string>();
      // Table and column grants are merged, and the schema's own user is excluded from both.
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT DISTINCT GRANTEE FROM sys.dba_tab_privs WHERE OWNER = :owner AND GRANTEE <> :owner"
        + " UNION SELECT DISTINCT GRANTEE FROM sys.dba_col_privs WHERE OWNER = :owner AND GRANTEE <> :owner", reader =>
      {
        while (reader.Read())
        {
          grantees.Add(reader.GetString(0));
        }
      }, null, ("owner", Name));
      DbObjectCollection principals = groupName == "User" ? security.Users : security.Roles;
      var objects = new List<IDbObject>();
      // Distinct plus an ordinal sort gives a fixed, case-sensitive order, whatever order the
      // UNION returns.
      foreach (string grantee in grantees.Distinct().OrderBy(g => g, StringComparer.Ordinal))
      {
        DbObject principal = principals[grantee];
        if (principal != null)
        {
          principal.Load();
          objects.Add(principal);
        }
      }
      return objects;
    }

    private static int? Int(System.Data.IDataRecord record, string column)
    {
      object value = OracleDbObjectUtils.GetValue(record, column);
      // A null value maps to null rather than zero, so each caller picks its own default.
      return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }
  }
}
