/*
 * Runs Oracle object and data searches on top of DbObjectFindProvider. The search mode decides
 * which object types are offered. SearchOperation first queries all_objects or dba_objects,
 * depending on the server's HasDbaPrivileges property, then runs further queries from
 * OracleObjectFindQueryProvider for the other selected kinds. Every query goes through
 * ExecuteFind, which maps Oracle type names with ConvertObjectType, filters rows by selected
 * objects and name pattern, and routes each row by search mode. Cancellation is checked between
 * queries and for each row. OracleSearchResultItemProvider relabels database columns as schemas.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Devart.SytaTor;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;
using Devart.Shell.Data;
using System;
using System.Data.Common;
using Devart.SytaTor.SqlSearch.Provider;
using Devart.Data.Oracle;

namespace Devart.SytaTor.SqlSearch.Oracle
{
  /// <summary>
  /// Represents a concrete implementation of DbObjectFindProvider for Oracle.
  /// </summary>
  internal class OracleObjectFindProvider : DbObjectFindProvider
  {
    /// <summary>
    /// Types offered in every search mode.
    /// </summary>
    private readonly string[] argsOthers = { "Table", "View", "MaterializedView", "Synonym" };
    /// <summary>
    /// Code-level types, added only in extended and full-text modes.
    /// </summary>
    private readonly string[] argsCode = { "Function", "Procedure", "Trigger", "Sequence",
                                                 "MaterializedViewLog", "Package", "PackageBody", "TableType",
                                                 "ArrayType", "ObjectType", "TypeBody", "Cluster"};
    /// <summary>
    /// Sub-object types, added only in extended mode; Synonym is also in argsOthers, so the
    /// extended list holds it twice.
    /// </summary>
    private readonly string[] argsAdditional = { "Column", "Index", "Constraint", "Synonym" };

    /// <summary>
    /// Initializes a new instance of the OracleObjectFindProvider class.
    /// </summary>
    /// <param name="ioc">The ioc.</param>
    public OracleObjectFindProvider(IIocContainer ioc)
      : base(ioc)
    {
    }

    /// <summary>
    /// Gets the search object types.
    /// </summary>
    /// <param name="searchMode">The search mode.</param>
    /// <returns></returns>
    public override List<string> GetSearchObjectTypes(ObjectSearchMode searchMode)
    {
      // Counts by mode: extended gives 4 + 12 + 4 = 20 entries, full text 4 + 12 = 16, and any
      // other mode only the 4 from argsOthers.
      List<string> types = new List<string>();

      types.AddRange(argsOthers);
      if (searchMode == ObjectSearchMode.SearchModeExtended ||
        searchMode == ObjectSearchMode.SearchModeFullText)
      {
        types.AddRange(argsCode);
      }

      if (searchMode == ObjectSearchMode.SearchModeExtended)
        types.AddRange(argsAdditional);

      return types;
    }

    /// <summary>
    /// Checks whether the database is a system database.
    /// </summary>
    /// <param name="database">The database.</param>
    /// <returns>
    /// true if it is a system database; otherwise, false.
    /// </returns>
    public override bool IsSystemDatabase(string database)
    {
      // The comparison ignores case, so "sys" or "System" count as system schemas; a null name
      // compares unequal to both and yields false.
      return string.Compare(database, "SYS", StringComparison.InvariantCultureIgnoreCase) == 0 ||
        string.Compare(database, "SYSTEM", StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    /// <summary>
    /// Gets the objects for data search.
    /// </summary>
    /// <param name="currentDatabase">The current database.</param>
    /// <param name="operation">The operation.</param>
    /// <param name="tables">The tables.</param>
    /// <param name="views">The views.</param>
    /// <returns></returns>
    public override bool GetObjectsForDataSearch(string currentDatabase, IAsyncOperation operation, out IEnumerable<string> tables, out IEnumerable<string> views)
    {
      HashSet<string> _tables = new HashSet<string>();
      HashSet<string> _views = new HashSet<string>();

      // Only tables, views and materialized views are collected for data search.
      List<string> searchOptions = new List<string>() {"Table","View", "MaterializedView"};

      // Restricts the owner column to the single schema being searched.
      string whereCond = GetSchemaSearchString("owner", new string[] { currentDatabase });
      // Passing true for includeSystemObjects limits the query to the table, view and
      // materialized-view clauses; rows come back ordered by owner, object_type, object_name.
      string query = GetObjectQueryWhere(searchOptions, (bool)ConnectionSupport.ServerInformation.GetProperty("HasDbaPrivileges"), whereCond, true);

      QueryHelper.ExecuteReader(ConnectionSupport, query, reader =>
                                            {
                                                while (reader.Read())
                                                {
                                                    // Cancelling throws OperationCanceledException out
                                                    // of this method instead of returning partial sets.
                                                    if (operation.CancelRequested)
                                                        throw new OperationCanceledException();

                                                    string objectName = reader.GetString(reader.GetOrdinal("object_name"));

                                                    // The case-insensitive match accepts the query's
                                                    // 'TABLE'; 'VIEW' and 'MATERIALIZED VIEW' rows both
                                                    // go to the views set.
                                                    if (string.Compare(reader.GetString(reader.GetOrdinal("object_type")), "Table", true) == 0)
                                                    {
                                                        // Within one owner, 'MATERIALIZED VIEW' sorts before
                                                        // 'TABLE', so a materialized view is read before a
                                                        // table of the same name, and that table is then
                                                        // skipped.
                                                        if (!_views.Contains(objectName))
                                                            _tables.Add(objectName);
                                                    }
                                                    else
                                                        _views.Add(objectName);
                                                }
                                            }, currentDatabase);

      tables = _tables;
      views = _views;

      // True when at least one table or view was found.
      return _tables.Any() || _views.Any();
    }

    /// <summary>
    /// Gets the name of the type group.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public override string GetTypeGroupName(string type)
    {
      // Every type maps to the single group "Common".
      return "Common";
    }

    /// <summary>
    /// Gets the available databases.
    /// </summary>
    /// <returns></returns>
    public override IEnumerable<string> GetAvailableDatabases()
    {
      // The connection is opened before the object cache is asked for database names through it.
      ConnectionSupport.Open();

      return Container.Resolve<IDbObjectCache>().GetDatabaseNames(ConnectionSupport);
    }

    /// <summary>
    /// Checks the type of the column.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    protected override bool CheckColumnType(int type)
    {
      // The numeric type is turned into an Oracle type name, with an empty first argument.
      string typename = OracleColumnType.GetTypeName(string.Empty, type);

      // An empty type name and the BFILE, BLOB, LONG and REF types are left out of data search;
      // every other type is searched.
      switch (typename)
      {
        case "":
        case "BFILE":
        case "BLOB":
        case "LONG":
        case "REF":
          return false;
        default:
          return true;
      }
    }

    /// <summary>
    /// Gets the subcondition.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    protected override string GetSubCondition(int type)
    {
      string typename = OracleColumnType.GetTypeName(string.Empty, type);
      // Builds a format string with {0} for the column and {1} for the pattern; without MatchCase
      // the column is wrapped in UPPER.
      string subCondition = FindOptions.MatchCase ? "{0} Like '{1}' " : "UPPER({0}) Like '{1}' ";

      // National character columns get a national escape literal; for example, an NVARCHAR2 column
      // without MatchCase yields UPPER({0}) Like '{1}' Escape N'\'.
      if (typename == "NVARCHAR2" || typename == "NCHAR")
        subCondition += "Escape N'\\'";
      else
        subCondition += "Escape '\\'";

      return subCondition;
    }

    /// <summary>
    /// Tunes the describer.
    /// </summary>
    /// <param name="describer">The describer.</param>
    protected override void TuneDescriber(IDbObjectDescriber describer)
    {
      // Base tuning runs first; then body groups are folded into their specification groups,
      // TypeBody into ObjectType and PackageBody into Package.
      base.TuneDescriber(describer);

      if (describer.GroupName == "TypeBody")
        describer.GroupName = "ObjectType";
      else if (describer.GroupName == "PackageBody")
        describer.GroupName = "Package";
    }

    /// <summary>
    /// Copies to described objects.
    /// </summary>
    /// <param name="documents">The documents.</param>
    /// <param name="objs">The objs.</param>
    /// <param name="describer">The describer.</param>
    /// <param name="groupName">Name of the group.</param>
    /// <param name="schemaName">Name of the schema.</param>
    protected override void CopyToDescribedObjects(
      SortedList<string, SortedList<string, IList<KeyValuePair<string, string>>>> documents,
      List<IDbObject> objs, IDbObjectDescriber describer, string groupName, string schemaName)
    {
      // Applies when the describer carries the specification group while the caller's group is the
      // matching body group, as TuneDescriber arranges.
      if ((describer.GroupName == "ObjectType" && groupName == "TypeBody") ||
        (describer.GroupName == "Package" && groupName == "PackageBody"))
      {
        // Each described type or package is swapped for its body, or removed when it has none, so
        // only bodies reach the base copy.
        for (int i = 0; i < describer.DescribedObjects.Count; i++)
        {
          IDbObject obj = describer.DescribedObjects[i];

          if (obj.ObjectType == "ObjectType")
          {
            OracleObjectType objectType = (OracleObjectType)(object)describer.DescribedObjects[i];

            // RemoveAt(i--) steps back so the element that shifted into slot i is examined next;
            // for [A without body, B], A is removed, i goes to -1 then 0, and B is checked.
            if (objectType.Body != null)
              describer.DescribedObjects[i] = objectType.Body;
            else
              describer.DescribedObjects.RemoveAt(i--);
          }
          else if (obj.ObjectType == "Package")
          {
            OraclePackage package = (OraclePackage)(object)describer.DescribedObjects[i];

            if (package.Body != null)
              describer.DescribedObjects[i] = package.Body;
            else
              describer.DescribedObjects.RemoveAt(i--);
          }
        }
      }

      // The base copy works on the adjusted list.
      base.CopyToDescribedObjects(documents, objs, describer, groupName, schemaName);
    }

    /// <summary>
    /// Executes the actual search operation.
    /// </summary>
    protected override void SearchOperation()
    {
      // The base search step runs before any Oracle query is built.
      base.SearchOperation();

      operation.StatusText = SR.FindObjectForm_SearchStated;

      // One owner filter, built from the selected schemas, is shared by the base query and the
      // query provider.
      string whereCond = GetSchemaSearchString("owner", OwnerObjects);
      // Picks dba_ views over all_ views in most queries; the cast requires the property to hold a
      // bool.
      bool hasDba = (bool)ConnectionSupport.ServerInformation.GetProperty("HasDbaPrivileges");

      if (operation.CancelRequested)
        return;

      // Rows reach this list only in modes other than schema-name and extended; in full-text mode
      // it is handed to FullTextSearch.
      List<DbObjectInfo> searchResults = new List<DbObjectInfo>();

      try
      {
        // In schema-name mode includeSystemObjects is true, so only tables, views and materialized
        // views are queried.
        string query = GetObjectQueryWhere(FindTypes, hasDba, whereCond, operation.SearchMode == ObjectSearchMode.SearchModeBySchemaName);

        // An empty query means none of the selected types belong to the base query, so it is
        // skipped.
        if (!string.IsNullOrEmpty(query))
          ExecuteFind(searchResults, query);

        // Schema-name mode stops after the base query.
        if (operation.SearchMode == ObjectSearchMode.SearchModeBySchemaName)
          return;

        OracleObjectFindQueryProvider queryProvider = new OracleObjectFindQueryProvider(hasDba, whereCond, ConnectionSupport);

        if (FindTypes.Contains("ObjectType"))
          ExecuteFind(searchResults, queryProvider.BuildObjectsSearchCommand());

        if (operation.CancelRequested)
          return;

        bool findArrayType = FindTypes.Contains("ArrayType");
        bool findTableType = FindTypes.Contains("TableType");
        if (findArrayType || findTableType)
          ExecuteFind(searchResults, queryProvider.BuildCollectionsSearchCommand(findArrayType, findTableType));

        if (operation.CancelRequested)
          return;

        // Package members are searched only when Package and the member kind are both selected;
        // ConvertObjectType files them as Procedure or Function.
        if (FindTypes.Contains("Package") && FindTypes.Contains("Procedure"))
          ExecuteFind(searchResults, queryProvider.BuildPackageProceduresSearchCommand());

        if (operation.CancelRequested)
          return;

        if (FindTypes.Contains("Package") && FindTypes.Contains("Function"))
          ExecuteFind(searchResults, queryProvider.BuildPackageFunctionsSearchCommands());

        if (operation.CancelRequested)
          return;

        // The log views name their owner column log_owner, so the owner filter is rebuilt on that
        // column.
        if (FindTypes.Contains("MaterializedViewLog"))
          ExecuteFind(searchResults, queryProvider.BuildMaterializedViewLogsSearchCommand(GetSchemaSearchString("log_owner", OwnerObjects)));

        if (operation.CancelRequested)
          return;

        // Servers whose version number is below 92000 also get the snapshots query for
        // materialized views.
        if (ConnectionSupport.ServerInformation.ServerVersionNumber < 92000 && FindTypes.Contains("MaterializedView"))
          ExecuteFind(searchResults, queryProvider.BuildSnapshotsSearchCommand(GetSchemaSearchString("owner", OwnerObjects)));

        if (operation.CancelRequested)
          return;

        // Full-text mode passes the collected rows to FullTextSearch instead of searching indexes,
        // constraints and columns.
        if (operation.SearchMode == ObjectSearchMode.SearchModeFullText)
          FullTextSearch(searchResults);
        else
        {
          if (FindTypes.Contains("Index"))
            ExecuteFind(searchResults, queryProvider.BuildIndexesSearchCommand());

          if (operation.CancelRequested)
            return;

          if (FindTypes.Contains("Constraint"))
            ExecuteFind(searchResults, queryProvider.BuildConstraintsSearchCommand());

          if (operation.CancelRequested)
            return;

          if (FindTypes.Contains("Column"))
            ExecuteFind(searchResults, queryProvider.BuildColumnsSearchCommand());
        }
      }
      catch
      {
        // Once cancellation has been requested, any exception is swallowed and the search just
        // ends; otherwise it propagates unchanged.
        if (!operation.CancelRequested)
          throw;
      }
    }

    /// <summary>
    /// Gets the look for data query.
    /// </summary>
    /// <param name="tableName">The table name.</param>
    /// <param name="columns">The columns.</param>
    /// <param name="maxRowsCount">The maximum rows count.</param>
    /// <param name="whereClause">The where clause.</param>
    /// <returns></returns>
    protected override string GetLookForDataQuery(string tableName, System.Data.DataRowCollection columns, int maxRowsCount, string whereClause)
    {
      // The row cap is fixed at 500 through ROWNUM, and whereClause must carry the WHERE keyword
      // because AND is appended; for table T and WHERE NAME LIKE '%A%' the query becomes SELECT *
      // FROM T WHERE NAME LIKE '%A%' AND ROWNUM <= 500.
      return String.Format("SELECT * FROM {0} {1} AND ROWNUM <= 500", tableName, whereClause);
    }

    /// <summary>
    /// Gets the object query where.
    /// </summary>
    /// <param name="findTypes">The find types.</param>
    /// <param name="hasDba">if set to <c>true</c> [has database].</param>
    /// <param name="whereCondition">The where condition.</param>
    /// <param name="includeSystemObjects">if set to <c>true</c> [include system objects].</param>
    /// <returns></returns>
    private string GetObjectQueryWhere(List<string> findTypes, bool hasDba, string whereCondition, bool includeSystemObjects)
    {
      // Shared by ref across all the GetObjectSearchString calls below, so each call sees the
      // state left by the previous one.
      bool isCondition = false;
      StringBuilder typesWhere = new StringBuilder();

      if (findTypes.Contains("Table"))
        typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'TABLE'"));
      if (findTypes.Contains("View"))
        typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'VIEW'"));
      // Materialized views are queried only if the server reports the MaterializedView property as
      // supported.
      if (ConnectionSupport.ServerInformation.IsPropertySupported("MaterializedView") &&
          findTypes.Contains("MaterializedView"))
        typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'MATERIALIZED VIEW'"));
      // When includeSystemObjects is true, only the table, view and materialized-view clauses
      // above are used.
      if (!includeSystemObjects)
      {
        if (findTypes.Contains("Synonym"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'SYNONYM'"));
        if (findTypes.Contains("Sequence"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'SEQUENCE'"));
        if (findTypes.Contains("Package"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'PACKAGE'"));
        if (findTypes.Contains("PackageBody"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'PACKAGE BODY'"));
        if (findTypes.Contains("TypeBody"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'TYPE BODY'"));
        if (findTypes.Contains("Procedure"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'PROCEDURE'"));
        if (findTypes.Contains("Function"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'FUNCTION'"));
        if (findTypes.Contains("Trigger"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'TRIGGER'"));
        if (findTypes.Contains("Cluster"))
          typesWhere.Append(GetObjectSearchString(ref isCondition, " object_type", "'CLUSTER'"));
      }

      // No selected type maps to this view, so an empty string is returned and callers skip the
      // query.
      if (typesWhere.Length == 0)
        return string.Empty;

      // The closing parenthesis ends the list of type conditions.
      typesWhere.Append(" )");

      if (!string.IsNullOrEmpty(whereCondition))
      {
        // Two inserts at position 0 put the last one first, giving whereCondition, then and, then
        // the type list.
        typesWhere.Insert(0, " and");
        typesWhere.Insert(0, whereCondition);
      }

      // Without DBA privileges only all_objects is read; both forms drop names starting with BIN$
      // or MLOG$_BIN$ and sort by owner, type, then name.
      if (!hasDba)
        return String.Format("SELECT owner, object_name, object_type FROM all_objects WHERE {0} \r\n                          AND object_name NOT LIKE 'BIN$%'\r\n                          AND object_name NOT LIKE 'MLOG$_BIN$%'\r\n                          ORDER BY 1, 3, 2", typesWhere.ToString());

      return String.Format("SELECT owner, object_name, object_type FROM dba_objects WHERE {0} \r\n                            AND object_name NOT LIKE 'BIN$%'\r\n                            AND object_name NOT LIKE 'MLOG$_BIN$%'\r\n                            ORDER BY 1, 3, 2", typesWhere.ToString());
    }

    /// <summary>
    /// Runs one query on the command of the first selected database and handles each row: type
    /// mapping, object and pattern filters, then dispatch by search mode. name holds the columns
    /// before object_name, that is the owner and, when the query has one, the parent table or
    /// package.
    /// </summary>
    void ExecuteFind(List<DbObjectInfo> searchResults, string query)
    {
      System.Data.IDataReader reader = null;
      string[] name = new string[2];

      try
      {
        var statusBarTextCurrent = operation.StatusText;
        operation.StatusText = " ";
        operation.StatusText = statusBarTextCurrent;

        if (operation.CancelRequested)
          return;

        // With no selected databases, null is passed to GetCommand.
        reader = QueryHelper.ExecuteReader((operation.GetCommand(operation.Databases?.FirstOrDefault()) as DbCommand), query);

        if (reader == null || operation.CancelRequested)
          return;

        // An empty or null pattern lets every row pass the name check.
        var emptyPatten = string.IsNullOrEmpty(objectSearchPattern);
        while (!reader.IsClosed && reader.Read())
        {
          // Clearing keeps name[1] null for queries in which object_name is the second column.
          Array.Clear(name, 0, 2);

          int nameOrdinal = reader.GetOrdinal("object_name");
          // Every column before object_name is copied; for the columns query (owner, table_name,
          // column_name) the ordinal is 2, so name[0] is the owner and name[1] the table.
          for (int i = 0; nameOrdinal > i; i++)
            name[i] = reader.GetString(i);

          string objectName = reader.GetString(nameOrdinal);
          string objectTypeFromDb = reader.GetString("object_type");
          string objectType = ConvertObjectType(objectTypeFromDb);

          // When specific objects were chosen, only rows whose type and full name were chosen
          // pass.
          if (FindObjects != null && FindObjects.Count > 0)
          {
            // Materialized views are looked up under the View key.
            if (objectType == "MaterializedView")
              objectType = "View";

            if (!FindObjects.ContainsKey(objectType))
              continue;

            // The full name is owner.name, or owner.parent.name when a parent column was read.
            string fullObjectName = string.IsNullOrEmpty(name[1])
                        ? name[0] + "." + objectName
                        : name[0] + "." + name[1] + "." + objectName;

            if (!FindObjects[objectType].Contains(fullObjectName))
              continue;
          }

          if (operation.CancelRequested)
            return;

          operation.StatusBarText(name[0], objectName, false);

          if (!emptyPatten)
          {
            // Match case is ignored in schema-name mode.
            bool useMatchCase = FindOptions.MatchCase && operation.SearchMode != ObjectSearchMode.SearchModeBySchemaName;
            if (!IsMatch(objectName, objectSearchPattern, useMatchCase))
              continue;
          }

          // Schema-name mode searches the object's data at once. Extended mode records the object
          // with its parent and owner type. Other modes add the object, and its parent if there is
          // one, to searchResults with the same type.
          if (operation.SearchMode == ObjectSearchMode.SearchModeBySchemaName)
          {
            var objectInfo = new DbObjectInfo(name[0], null, objectName, objectType, null, null, nameConverter);
            LookForData(objectInfo, operation.Databases?.FirstOrDefault());
          }
          else if (operation.SearchMode == ObjectSearchMode.SearchModeExtended)
          {
            operation.StatusBarText(name[0], objectName, true);
            AddResult(name[0], name[1], FindOwnerObjectType(reader), objectName, objectType);
          }
          else
          {
            searchResults.Add(new DbObjectInfo(name[0], string.Empty, objectName, objectType, string.Empty, string.Empty, nameConverter));
            if (name[1] != null)
              searchResults.Add(new DbObjectInfo(name[0], string.Empty, name[1], objectType, string.Empty, string.Empty, nameConverter));
          }

          if (operation.CancelRequested)
            return;
        }
      }
      finally
      {
        // The reader is closed on every exit, including cancellation and exceptions.
        if (reader != null)
          reader.Close();
      }
    }

    /// <summary>
    /// Maps dictionary type strings, the literals the query builders emit and constraint type codes
    /// to internal names; anything else becomes "unknown type". For example, PACKAGE PROCEDURE
    /// becomes Procedure, so package members share the bucket of standalone procedures.
    /// </summary>
    string ConvertObjectType(string objectType)
    {
      switch (objectType)
      {
        case "TABLE":
          return "Table";
        case "VIEW":
          return "View";
        case "SYNONYM":
          return "Synonym";
        case "SEQUENCE":
          return "Sequence";
        case "PACKAGE":
          return "Package";
        case "FUNCTION":
          return "Function";
        case "PROCEDURE":
          return "Procedure";
        case "TRIGGER":
          return "Trigger";
        case "OBJECT":
          return "ObjectType";
        case "VARYING ARRAY":
          return "ArrayType";
        // Produced by the DECODE in the collections query, so collection tables are not read as
        // Table.
        case "TABLE TYPE":
          return "TableType";
        case "PACKAGE PROCEDURE":
          return "Procedure";
        case "PACKAGE FUNCTION":
          return "Function";
        case "MATERIALIZED VIEW":
          return "MaterializedView";
        case "MATERIALIZED VIEW LOG":
          return "MaterializedViewLog";
        case "TYPE":
          return "ObjectType";
        case "PACKAGE BODY":
          return "PackageBody";
        case "TYPE BODY":
          return "TypeBody";
        // Single-letter codes come from constraint_type, which the constraints query returns as
        // object_type.
        case "C":
          return "CheckConstraint";
        case "?":
        case "U":
          return "UniqueKey";
        case "P":
          return "Primary";
        case "R":
          return "ForeignKey";
        // The lowercase literal emitted by the columns query.
        case "column":
          return "Column";
        case "INDEX":
          return "Index";
        case "CLUSTER":
          return "Cluster";
        default:
          return "unknown type";
      }
    }

    string FindOwnerObjectType(System.Data.IDataReader reader)
    {
      // Only the index, constraint and column queries return owner_type; other rows get null.
      if (!reader.HasColumn("owner_type"))
        return null;

      return FindDbObjectType(reader, reader.GetOrdinal("owner_type"));
    }

    string FindDbObjectType(System.Data.IDataReader reader, int column)
    {
      // A database null yields null instead of a mapped name.
      if (!reader.IsDBNull(column))
        return ConvertObjectType(reader.GetString(column));

      return null;
    }
  }
}

/// <summary>
/// Implementation of ISearchResultItemProvider for Oracle
/// </summary>
namespace Devart.SytaTor.Oracle
{
  /// <summary>
  /// Gives Oracle display names to search result properties and decides which properties can be
  /// bound.
  /// </summary>
  internal class OracleSearchResultItemProvider : ISearchResultItemProvider
  {
    /// <summary>
    /// Gets the display name of the property.
    /// </summary>
    /// <param name="name">The name of the property.</param>
    /// <returns></returns>
    public string GetPropertyDisplayName(string name)
    {
      // Names are compared exactly with ordinal Equals; a null name throws NullReferenceException.
      if (name.Equals("SqlSearchColumnDatabase"))
      {
        return Devart.SytaTor.CommonServicesSR.SqlSearchColumnSchema;
      }
      if (name.Equals("SqlSearchColumnDatabases"))
      {
        return OracleSR.Schemas;
      }

      // Any other name is returned as its own display name.
      return name;
    }

    /// <summary>
    /// Determines whether the property is 'Bindable'. Bindable fields will be displayed in the filter panel.
    /// </summary>
    /// <param name="name">The name of the property.</param>
    /// <returns>
    ///   <c>true</c> if this property is 'Bindable'; otherwise, <c>false</c>.
    /// </returns>
    public bool IsBindableProperty(string name)
    {
      // Every property except Schema is bindable.
      return !name.Equals("Schema");
    }
  }
}
