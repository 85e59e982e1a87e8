/*
 * Builds the Oracle data-dictionary query strings that SearchOperation runs after its base object
 * query: object types, collection types, package procedures and functions, materialized view logs,
 * snapshots, indexes, constraints and columns. The builders only return SQL text, and ExecuteFind
 * executes it. Each result lists the owner first, optionally a parent name, then object_name and
 * object_type, the column layout ExecuteFind reads. Most builders pick dba_ views when hasDba is
 * true and all_ views otherwise, and splice in the schema condition fixed at construction.
 */
using Devart.SytaTor;
using Devart.SytaTor.SqlSearch;

namespace Devart.SytaTor.SqlSearch.Oracle
{
  internal class OracleObjectFindQueryProvider
  {
    /// <summary>
    /// The builders that use schemaCondition test it against string.Empty, so pass an empty string
    /// when there is no schema filter.
    /// </summary>
    public OracleObjectFindQueryProvider(bool hasDba, string schemaCondition, IDataConnectionSupport connectionSupport)
    {
      this.hasDba = hasDba;
      this.schemaCondition = schemaCondition;
      this.connectionSupport = connectionSupport;
    }

    public string BuildObjectsSearchCommand()
    {
      string query;

      // With schema condition C the filter reads WHERE C and typecode = 'OBJECT'; with none it
      // reads WHERE typecode = 'OBJECT'. The inner Format with {0} returns its argument unchanged.
      if (hasDba)
        query = string.Format("SELECT owner, type_name as object_name, typecode as object_type FROM sys.dba_types WHERE {0} typecode = 'OBJECT' \r\n                            ORDER BY 1, 3, 2",
                              string.Format("{0}", schemaCondition != string.Empty ? schemaCondition + " and" : ""));
      else
        query = string.Format("SELECT owner, type_name as object_name, typecode as object_type FROM sys.all_types WHERE {0} typecode = 'OBJECT' \r\n                            ORDER BY 1, 3, 2",
                              string.Format("{0}", schemaCondition != string.Empty ? schemaCondition + " and" : ""));

      return query;
    } 

    public string BuildCollectionsSearchCommand(bool findArrayTypes, bool findTableTypes)
    {
      string andCondition = "";
      if (schemaCondition != string.Empty)
        andCondition += schemaCondition;

      // coll_type is filtered only when exactly one kind is wanted; with both, every collection
      // type is returned. For array types alone with condition C, the clause becomes where C and
      // coll_type IN ('VARYING ARRAY').
      if (findArrayTypes ^ findTableTypes)
      {
        if (andCondition != "")
          andCondition += " and";

        andCondition += " coll_type IN (";

        if (findArrayTypes)
          andCondition += "'VARYING ARRAY'";

        if (findTableTypes)
          andCondition += (findArrayTypes ? ", " : string.Empty) + "'TABLE'";

        andCondition += ")";
      }

      // The where keyword is added only when some condition exists.
      if (andCondition != "")
        andCondition = " where " + andCondition;

      // DECODE renames TABLE to TABLE TYPE so ConvertObjectType maps collection tables to
      // TableType.
      return string.Format(hasDba
                             ? "SELECT owner, type_name as object_name, DECODE(coll_type, 'TABLE', 'TABLE TYPE', coll_type) AS object_type\r\n                                  FROM dba_coll_types {0} \r\n                                  ORDER BY 1, 3, 2"
                             : "SELECT owner, type_name as object_name, DECODE(coll_type, 'TABLE', 'TABLE TYPE', coll_type) AS object_type\r\n                                FROM all_coll_types {0} \r\n                                ORDER BY 1, 3, 2", andCondition);
    }

    public string BuildPackageProceduresSearchCommand()
    {
      string and = string.Empty;
      string aPackageName = string.Empty;            
      string optionalAnd = string.Empty;

      // The condition reaches both the packages subquery and the arguments filter through the two
      // {0} slots.
      if (schemaCondition != string.Empty)
      {
          and = schemaCondition + " and";
          aPackageName = "a." + and;
          optionalAnd = "AND a." + schemaCondition;
      }

      bool isPackageProcedureHasPosition0 = connectionSupport.ServerInformation.ServerVersionNumber >= 111000;

      string query;

      // The dba_ form needs hasDba and a server version number of at least 111000. Arguments are
      // grouped per owner, package, member and overload, and a group is kept only when its lowest
      // position exceeds 0. Members with a position-0 row, the row Oracle uses for a function's
      // return value, are left out.
      if (hasDba && isPackageProcedureHasPosition0)
        query = string.Format("SELECT owner, package_name, object_name, object_type FROM(\r\n                                        SELECT a.owner, a.package_name, a.object_name, MIN(a.POSITION) AS object_position, 'PACKAGE PROCEDURE' AS object_type\r\n                                        FROM dba_arguments a, \r\n                                        (SELECT object_name FROM dba_objects\r\n                                         WHERE {0} object_type = 'PACKAGE') b\r\n                                        WHERE {0} a.package_name = b.object_name\r\n                                        GROUP BY (a.owner, a.package_name, a.object_name, a.OVERLOAD) ) WHERE object_position > 0 ORDER BY 1, 2, 3", and, aPackageName, optionalAnd);
      else
        query = string.Format("SELECT owner, package_name, object_name, object_type FROM(\r\n                                        SELECT a.owner, a.package_name, a.object_name, MIN(a.POSITION) AS object_position, 'PACKAGE PROCEDURE' AS object_type\r\n                                        FROM all_arguments a, \r\n                                        (SELECT object_name FROM all_objects\r\n                                         WHERE {0} object_type = 'PACKAGE') b\r\n                                        WHERE {0} a.package_name = b.object_name\r\n                                        GROUP BY (a.owner, a.package_name, a.object_name, a.OVERLOAD) ) WHERE object_position > 0 ORDER BY 1, 2, 3", and, aPackageName, optionalAnd);

      return query;
    }

    public string BuildPackageFunctionsSearchCommands()
    {

      bool isPackageFunctionHasPosition0 = connectionSupport.ServerInformation.ServerVersionNumber >= 111000;

      string query;

      // A function is a member with an unnamed position-0 argument, its return value; DISTINCT
      // collapses overloads to one row per owner, package and name.
      if (hasDba && isPackageFunctionHasPosition0)
        query = string.Format("SELECT DISTINCT a.owner, a.package_name, a.object_name, 'PACKAGE FUNCTION' AS object_type \r\nFROM dba_arguments a, \r\n(SELECT object_name FROM dba_objects \r\n WHERE {0} object_type = 'PACKAGE') b \r\nWHERE {0} a.package_name = b.object_name AND (argument_name IS NULL AND position = 0) \r\nORDER BY 1, 2, 3",
                              schemaCondition != string.Empty ? schemaCondition + " and" : "");
      else
        query = string.Format("SELECT DISTINCT a.owner, a.package_name, a.object_name, 'PACKAGE FUNCTION' AS object_type \r\nFROM all_arguments a, \r\n(SELECT object_name FROM all_objects \r\n WHERE {0} object_type = 'PACKAGE') b \r\nWHERE {0} a.package_name = b.object_name AND (argument_name IS NULL AND position = 0) \r\nORDER BY 1, 2, 3",
                              schemaCondition != string.Empty ? schemaCondition + " and" : "");

      return query;
    }

    public string BuildMaterializedViewLogsSearchCommand(string whereCondition)
    {
        // Version numbers from 92000 up read sys.all_mview_logs, earlier ones
        // sys.all_snapshot_logs; hasDba is not consulted, and the caller builds whereCondition on
        // log_owner.
        string mViewsFormat = (connectionSupport.ServerInformation.ServerVersionNumber >= 92000 ? "sys.all_mview_logs" : "sys.all_snapshot_logs");
        return string.Format("SELECT log_owner, log_table as object_name, 'MATERIALIZED VIEW LOG' as object_type FROM {0} {1} \r\nORDER BY 1, 2", mViewsFormat,
                      whereCondition != string.Empty ? " where " + whereCondition : "");
    }

    public string BuildSnapshotsSearchCommand(string whereCondition)
    {
      // SearchOperation calls this only for server versions below 92000 and supplies the owner
      // condition.
      return string.Format(hasDba
                             ? "SELECT owner, name as object_name, 'MATERIALIZED VIEW' as object_type FROM dba_snapshots {0} \r\nORDER BY 1, 2"
                             : "SELECT owner, name as object_name, 'MATERIALIZED VIEW' as object_type FROM all_snapshots {0} \r\nORDER BY 1, 2",
                           whereCondition != string.Empty ? " where " + whereCondition : "");
    }

    //code and objects

    public string BuildIndexesSearchCommand()
    {
      // table_owner and table_name come before object_name, so ExecuteFind takes the table as the
      // parent, and TABLE_TYPE supplies owner_type.
      return string.Format(hasDba
                             ? "SELECT table_owner, table_name, index_name as object_name, 'INDEX' as object_type, TABLE_TYPE as owner_type FROM dba_indexes {0} \r\nORDER BY 1, 2, 3"
                             : "SELECT table_owner, table_name, index_name as object_name, 'INDEX' as object_type, TABLE_TYPE as owner_type FROM all_indexes {0} \r\nORDER BY 1, 2, 3",
                           schemaCondition != string.Empty ? " where " + schemaCondition : "");
    }

    public string BuildConstraintsSearchCommand()
    {
      // Constraint types O and V are excluded, and constraint_type becomes object_type for
      // ConvertObjectType. A join to the objects view supplies owner_type, and the schema
      // condition is appended with AND after the type filter.
      return string.Format(hasDba
                             ? "SELECT owner, table_name, constraint_name as object_name, constraint_type as object_type, do.OBJECT_TYPE AS owner_type FROM dba_constraints \r\nJOIN (SELECT owner AS object_owner, object_type, object_name FROM DBA_OBJECTS) do ON table_name = do.OBJECT_NAME AND owner = do.OBJECT_OWNER WHERE constraint_type NOT IN ('O', 'V') {0} AND constraint_name NOT LIKE 'BIN$%' AND constraint_name NOT LIKE 'MLOG$_BIN$%' AND table_name NOT LIKE 'BIN$%' AND table_name NOT LIKE 'MLOG$_BIN$%' ORDER BY 1, 4, 2, 3"
                             : "SELECT owner, table_name, constraint_name as object_name, constraint_type as object_type, do.OBJECT_TYPE AS owner_type FROM all_constraints \r\nJOIN (SELECT owner AS object_owner, object_type, object_name FROM ALL_OBJECTS) do ON table_name = do.OBJECT_NAME AND owner = do.OBJECT_OWNER WHERE constraint_type NOT IN ('O', 'V') {0} AND constraint_name NOT LIKE 'BIN$%' AND constraint_name NOT LIKE 'MLOG$_BIN$%' AND table_name NOT LIKE 'BIN$%' AND table_name NOT LIKE 'MLOG$_BIN$%' ORDER BY 1, 4, 2, 3",
                           schemaCondition != string.Empty ? " AND " + schemaCondition : "");
    }

    public string BuildColumnsSearchCommand()
    {
      // The literal 'column' type is what ConvertObjectType maps to Column; table names starting
      // with BIN$ or MLOG$_BIN$ are excluded.
      return string.Format(hasDba
                             ? "SELECT owner, table_name, column_name as object_name, 'column' as object_type, do.OBJECT_TYPE AS owner_type FROM dba_tab_columns\r\n                           JOIN (SELECT owner AS object_owner, object_type, object_name FROM DBA_OBJECTS) do ON table_name = do.OBJECT_NAME AND owner = do.OBJECT_OWNER\r\n                           WHERE table_name NOT LIKE 'BIN$%'\r\n                             AND table_name NOT LIKE 'MLOG$_BIN$%' {0} ORDER BY 1, 2, 3"
                             : "SELECT owner, table_name, column_name as object_name, 'column' as object_type, do.OBJECT_TYPE AS owner_type FROM all_tab_columns\r\n                        JOIN (SELECT owner AS object_owner, object_type, object_name FROM ALL_OBJECTS) do ON table_name = do.OBJECT_NAME AND owner = do.OBJECT_OWNER\r\n                        WHERE table_name NOT LIKE 'BIN$%'\r\n                          AND table_name NOT LIKE 'MLOG$_BIN$%' {0} ORDER BY 1, 2, 3",
                           schemaCondition != string.Empty ? " AND " + schemaCondition : "");
    }

    /// <summary>
    /// Fixed at construction; SearchOperation creates one instance per search and uses it for every
    /// builder call.
    /// </summary>
    private readonly bool hasDba;
    private readonly string schemaCondition;
    private readonly IDataConnectionSupport connectionSupport;
  }
}
