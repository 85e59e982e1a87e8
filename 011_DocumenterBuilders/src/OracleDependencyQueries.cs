/*
 * Holds three Oracle dependency queries that differ only in which data dictionary views they read
 * and how they choose rows for an owner. Each is a format template whose '{0}' is filled with an
 * owner name.
 */
namespace DocumenterBuilders
{
    static class OracleDependencyQueries
    {
        /// <summary>
        /// Reads the current user's dependencies, so every row reports user as the owner and only
        /// referenced_owner is matched against '{0}'. TYPECODE comes from a left join, so it is
        /// null unless the referenced name is one of the user's types.
        /// </summary>
        public static readonly string UserDependenciesQuery = @"SELECT 
  user as owner, d.name, d.type, 
  d.referenced_owner, d.referenced_name, d.referenced_type, t.TYPECODE
FROM 
  sys.user_dependencies d
  LEFT JOIN sys.user_types t ON t.type_name = d.REFERENCED_NAME
WHERE 
  d.referenced_owner = '{0}'
  AND d.type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'PACKAGE BODY')
  AND d.referenced_type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE')
  AND d.name NOT LIKE 'BIN$%' AND d.name NOT LIKE 'SYS_%' 
ORDER BY
  d.name, d.referenced_name";
        /// <summary>
        /// Reads the DBA views and keeps a row when the owner sits on either side of the
        /// dependency. Both '{0}' places take the same format argument.
        /// </summary>
        public static readonly string DbaDependenciesQuery = @"SELECT 
  d.owner, d.name, d.type, 
  d.referenced_owner, d.referenced_name, d.referenced_type, t.TYPECODE
FROM 
  sys.dba_dependencies d
  LEFT JOIN sys.dba_types t ON t.type_name = d.REFERENCED_NAME AND t.owner = REFERENCED_OWNER
WHERE 
  (d.referenced_owner = '{0}' OR d.owner = '{0}')
  AND d.type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'PACKAGE BODY')
  AND d.referenced_type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE')
  AND d.name NOT LIKE 'BIN$%' AND d.name NOT LIKE 'SYS_%' 
ORDER BY
  d.name, d.referenced_name";
        /// <summary>
        /// Has the same shape as the DBA query but reads the ALL views. All three queries drop
        /// names starting with BIN$ or SYS_, accept PACKAGE BODY only as the dependent type, and
        /// sort by name, then referenced name.
        /// </summary>
        public static readonly string AllDependenciesQuery = @"SELECT 
  d.owner, d.name, d.type, 
  d.referenced_owner, d.referenced_name, d.referenced_type, t.TYPECODE
FROM 
  sys.all_dependencies d
  LEFT JOIN sys.all_types t ON t.type_name = d.REFERENCED_NAME AND t.owner = d.REFERENCED_OWNER
WHERE 
  (d.referenced_owner = '{0}' OR d.owner = '{0}')
  AND d.type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE', 'PACKAGE BODY')
  AND d.referenced_type IN ('TABLE', 'VIEW', 'MATERIALIZED VIEW', 'SEQUENCE', 'TRIGGER', 'TYPE BODY', 'TYPE', 'SYNONYM', 'PROCEDURE', 'FUNCTION', 'PACKAGE')
  AND d.name NOT LIKE 'BIN$%' AND d.name NOT LIKE 'SYS_%' 
ORDER BY
  d.name, d.referenced_name";
    }
}
