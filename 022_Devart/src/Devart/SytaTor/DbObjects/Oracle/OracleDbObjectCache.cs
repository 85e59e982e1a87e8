/*
 * Serves Oracle database objects for a connection, built from names and from the ALL_USERS and
 * ALL_OBJECTS views. The cache gives out a new manager on each call and lists user names as
 * database names. The manager builds objects from dotted names, confirms a schema through
 * ALL_USERS, and attaches a package or object type body found in ALL_OBJECTS. The registration,
 * exported by DbObjectsExportModule, makes the cache a singleton and registers the Oracle
 * describers, data type helper and security classes in the Oracle provider's container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The objects of Oracle connections, made from their names and the dictionary (ALL_USERS,
  /// ALL_OBJECTS).
  /// </summary>
  internal class OracleDbObjectCache : IDbObjectCache
  {
    public IDbObjectManager GetManager(IDataConnectionSupport connection)
    {
      // No manager is kept; each call wraps the connection in a new one.
      return new OracleDbObjectManager(connection);
    }

    public IEnumerable<string> GetDatabaseNames(IDataConnectionSupport connection)
    {
      List<string> names = new List<string>();
      // One name per ALL_USERS row, in ascending order.
      QueryHelper.ExecuteReader(connection, "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME", reader =>
      {
        while (reader.Read())
        {
          names.Add(reader.GetString(0));
        }
      }, null);
      return names;
    }

    /// <summary>
    /// Nothing to forget: GetDatabaseNames reads ALL_USERS each time.
    /// </summary>
    public void ResetDatabaseNamesCache(IDataConnectionSupport connection)
    {
    }
  }

  internal class OracleDbObjectManager : IDbObjectManager
  {
    private readonly IDataConnectionSupport connection;

    public OracleDbObjectManager(IDataConnectionSupport connection)
    {
      this.connection = connection;
    }

    /// <summary>
    /// The object of the name ("OWNER.NAME", the owner defaulting to the connection's schema); a
    /// package or object type gets its body when ALL_OBJECTS has one; a schema ("Database",
    /// "Schema") or tablespace is the one of the name.
    /// </summary>
    public IDbObject CreateObjectByType(string name, bool load, bool loadChildren, bool throwIfNotFound, string typeName)
    {
      ISchemaObjectNameConverter converter = ServiceManager.GetContainer(connection.Provider).Resolve<ISchemaObjectNameConverter>();
      // Each dotted part passes through the provider's ClearQuotes before it is used.
      string[] parts = name.Split('.').Select(converter.ClearQuotes).ToArray();
      // "HR.EMP" gives owner HR and name EMP; "EMP" takes the connection's Database as owner;
      // "A.B.C" gives owner A and name C.
      string owner = parts.Length > 1 ? parts[0] : connection.Database;
      string objectName = parts[parts.Length - 1];
      switch (typeName)
      {
        case "Database":
        case "Schema":
          return new OracleSchema(ServiceManager.GetContainer(connection.Provider), objectName, connection, connection.ServerInformation);
        case "Tablespace":
          var tablespace = new OracleTablespace(ServiceManager.GetContainer(connection.Provider), objectName, connection, connection.ServerInformation);
          // Only a tablespace is loaded here, and only when load is set.
          if (load)
          {
            tablespace.Load();
          }
          return tablespace;
        case "Package":
          // Body stays null when ALL_OBJECTS has no PACKAGE BODY row for the owner and name.
          return new OraclePackage(owner, objectName) { Body = FindBody(owner, objectName, "PACKAGE BODY", "PackageBody"), ConnectionSupport = connection };
        case "ObjectType":
          return new OracleObjectType(owner, objectName) { Body = FindBody(owner, objectName, "TYPE BODY", "TypeBody"), ConnectionSupport = connection };
        default:
          // Any other type name becomes a generic object that carries that type name.
          return new OracleDbObject(owner, objectName, typeName) { ConnectionSupport = connection };
      }
    }

    /// <summary>
    /// The schema (OracleSchema) of the user of that name in ALL_USERS; null when there is none.
    /// </summary>
    public IDbObject FindDatabase(string name, IDbObject parent)
    {
      // The name is bound as a parameter and compared exactly, so its case must match the case
      // stored in ALL_USERS.
      object count = QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM ALL_USERS WHERE USERNAME = :name", null, ("name", name));
      // A matching user is returned as a schema built through CreateObjectByType.
      return Convert.ToInt32(count) > 0 ? CreateObjectByType(name, true, false, true, "Database") : null;
    }

    private OracleDbObject FindBody(string owner, string name, string bodyType, string typeName)
    {
      // Counts rows of that owner, name and body type; any count above zero yields a body object
      // of the given type name.
      object count = QueryHelper.ExecuteScalar(connection, "SELECT COUNT(*) FROM ALL_OBJECTS WHERE OWNER = :owner AND OBJECT_NAME = :name AND OBJECT_TYPE = :type", null,
        ("owner", owner), ("name", name), ("type", bodyType));
      return Convert.ToInt32(count) > 0 ? new OracleDbObject(owner, name, typeName) : null;
    }
  }

  internal class DbObjectsExportModule : IExportModule
  {
    public IEnumerable<Type> GetExports() => new[] { typeof(DbObjectsRegistration) };
  }

  [IocRegistration]
  internal class DbObjectsRegistration : IIocModuleRegistration
  {
    public void Register(IIocContainerBuilder builder)
    {
      // One cache instance serves every caller.
      builder.RegisterSingletone<OracleDbObjectCache, IDbObjectCache>();
      // These registrations go to the container for Constants.OracleProviderId, while the UID
      // generator below is registered in the root container.
      builder.CreateContainer(Constants.OracleProviderId).Register<OracleDbObjectDescriber, Devart.SytaTor.SqlSearch.Provider.IDbObjectDescriber>();
      builder.CreateContainer(Constants.OracleProviderId).Register<OracleDataTypeHelper, Devart.SytaTor.Repository.IDataTypeHelper>();
      builder.CreateContainer(Constants.OracleProviderId).Register<OracleSecurity, Devart.SytaTor.Security.ISecurityObject>();
      builder.CreateContainer(Constants.OracleProviderId).Register<OracleDbSecurityDescriber, IDbSecurityDescriber>();
      builder.Register<OracleDbObjectUIDGenerator, IDbObjectUIDGenerator>();
    }
  }
}
