/*
 * Maps an object-type key such as "Table" or "Columns of View" to Oracle data-dictionary SQL.
 * GetQuery picks one of three families: dba_* views when the server reports DBA privileges, user_*
 * views for an owned-schema connection, and all_* views otherwise. The schema name is quoted and
 * substituted for the {0} placeholder. An unknown key yields an empty string.
 */
using System;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	internal static class OracleMetadataQueries
	{
		/// <summary> Queries </summary>
		public static string GetQuery(string query, IServerInformation info, Devart.SytaTor.SchemaType connectionType, string schema = null)
		{
			// The property must be a boxed bool. A null value throws NullReferenceException on
			// unboxing, and any other type throws InvalidCastException.
			var hasDbaPrivileges = (bool)info.GetProperty("HasDbaPrivileges");

			// Doubling single quotes keeps the name inside the '{0}' literal: A'B becomes A''B. A
			// null schema stays null, and string.Format renders it as an empty string.
			if (schema != null)
				schema = schema.Replace("'", "''");

			// DBA privileges take precedence over connection type, so the user_* branch is reached
			// only when hasDbaPrivileges is false.
			return hasDbaPrivileges ?
				GetDbaQuery(query, info.ServerVersionNumber, schema) :
				(connectionType == Devart.SytaTor.SchemaType.Owned) ?
					GetCurrentSchemaQuery(query, info.ServerVersionNumber, hasDbaPrivileges, schema) :
					GetAllObjectsQuery(query, info.ServerVersionNumber, schema);
		}

		/// <summary> Queries </summary>
		private static string GetCurrentSchemaQuery(string objectType, int serverVersion, bool hasDbaPrivileges, string schema)
		{
			// The user_* views hold only the connected user's objects, so most queries here need
			// no owner filter. string.Format returns text that has no {0} unchanged. Only the
			// materialized-view columns query uses the schema.
			switch (objectType)
			{
			case "Table":
				// Unions relational and object tables and joins user_objects to keep only TABLE
				// entries. Names starting with BIN$ (recycle-bin objects) and rows with iot_name
				// set are skipped.
				return string.Format(@"SELECT 
  t.*
FROM
  (SELECT
    table_name, iot_name
  FROM user_tables
  UNION ALL
  SELECT
    table_name, iot_name
  FROM user_object_tables
  ) t,
  user_objects o
WHERE
  o.object_type = 'TABLE'
  AND o.object_name = t.table_name
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
ORDER BY
  t.table_name", schema);

			case "View":
				// This text has no placeholder, so it is returned as is. Its column is
				// object_name, the same name the all_* and dba_* variants produce by alias.
				return @"SELECT o.object_name 
FROM user_views v INNER join user_objects o ON o.object_name = v.view_name
AND o.object_type = 'VIEW'
AND v.VIEW_NAME NOT LIKE 'BIN$%' 
ORDER BY
o.object_name";
			case "MaterializedView":
				// Both MATERIALIZED VIEW and UNDEFINED object types are accepted. Because NULL
				// fails NOT LIKE, the test on v.mview_name also drops objects that have no
				// user_mviews row.
				return string.Format(@"SELECT
  o.object_name
FROM 
  user_objects o
  LEFT JOIN user_mviews v ON o.object_name = v.mview_name  
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'  
ORDER BY
  o.object_name", schema);

			case "Schema":
				// Returns the connected user's name as a single row, or no row at all if that user
				// owns no objects.
				return string.Format(@"SELECT u.username
FROM  user_users u
WHERE EXISTS (SELECT 1 FROM user_objects o)", schema);
			case "Columns of Table":
				// Hidden columns are excluded. Ordering by table and then column_id keeps each
				// table's columns together, in definition order.
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER, cols.HIDDEN_COLUMN,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN
FROM
  user_all_tables t,
  user_tab_cols cols
WHERE
  t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.table_name = cols.table_name
  AND cols.HIDDEN_COLUMN != 'YES'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);
			case "Columns of View":
				// View columns carry no DATA_TYPE_OWNER, DATA_DEFAULT, NESTED or VIRTUAL_COLUMN
				// values.
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE,
cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE 
FROM
  user_views v,
  user_tab_cols cols
WHERE  
  v.VIEW_NAME NOT LIKE 'BIN$%'
  AND v.VIEW_NAME NOT LIKE 'MLOG$_BIN$%'
  AND v.VIEW_NAME != '_NEXT_OBJECT'
  AND v.VIEW_NAME != '_default_auditing_options_'  
  AND v.VIEW_NAME = cols.table_name
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);
			case "Columns of Materialized View":
				// Unlike the table and view column queries, this one orders by column name rather
				// than column_id.
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE
  FROM user_TAB_COLS cols
  LEFT JOIN user_mviews v ON cols.TABLE_NAME = v.mview_name
  WHERE v.OWNER = '{0}' AND v.mview_name not like 'BIN$%'
ORDER BY 
  cols.table_name,
  cols.column_name", schema);
			}
			// An unknown key gives an empty string rather than throwing.
			return String.Empty;
		}

		/// <summary> Queries </summary>
		private static string GetAllObjectsQuery(string objectType, int serverVersion, string schema)
		{
			// The all_* views list every object the user can see across owners, so every query
			// here except the schema list filters by owner = '{0}'.
			switch (objectType)
			{
			case "Table":
				return string.Format(@"SELECT 
  t.*
FROM
  (SELECT
    owner, table_name, iot_name
  FROM all_tables
  UNION ALL
  SELECT
    owner, table_name, iot_name
  FROM all_object_tables
  ) t,
  all_objects o
  
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
ORDER BY
  t.table_name", schema);

			case "View":
				// Aliased to object_name so readers can look the column up by that name in every
				// family.
				return string.Format(@"SELECT v.view_name as object_name 
FROM all_views v  
WHERE v.owner = '{0}' AND v.VIEW_NAME NOT LIKE 'BIN$%'  
ORDER BY v.view_name", schema);
			case "MaterializedView":
				return string.Format(@"SELECT
  o.object_name
FROM 
  all_objects o
  LEFT JOIN all_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", schema);
			case "Schema":
				// Lists users who own at least one visible object, plus a literal PUBLIC row.
				// ORDER BY 1 sorts the union by its single column. The schema argument is not
				// used.
				return string.Format(@"SELECT u.username
FROM all_users u
WHERE EXISTS (SELECT 1 FROM all_objects o WHERE o.owner = u.username )
UNION ALL
SELECT 'PUBLIC'
FROM ""PUBLIC"".dual
ORDER BY 1", schema);
			case "Columns of Table":
				// The owner must match on both the tables and the columns, since all_tab_cols also
				// holds same-named tables of other owners.
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER, cols.HIDDEN_COLUMN,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN
FROM
  all_all_tables t,
  all_tab_cols cols
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
  AND cols.HIDDEN_COLUMN != 'YES'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);
			case "Columns of View":
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE,
cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE 
FROM
  all_views v,
  all_tab_cols cols
WHERE
  v.owner = '{0}'
  AND v.VIEW_NAME NOT LIKE 'BIN$%'
  AND v.VIEW_NAME NOT LIKE 'MLOG$_BIN$%'
  AND v.VIEW_NAME != '_NEXT_OBJECT'
  AND v.VIEW_NAME != '_default_auditing_options_'
  AND v.owner = cols.owner
  AND v.VIEW_NAME = cols.table_name
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);
			case "Columns of Materialized View":
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE
  FROM ALL_TAB_COLS cols
  LEFT JOIN all_mviews v ON cols.owner = v.owner AND cols.TABLE_NAME = v.mview_name
  WHERE v.OWNER = '{0}' AND v.mview_name not like 'BIN$%'
ORDER BY 
  cols.table_name,
  cols.column_name", schema);
			}
			return String.Empty;
		}

		/// <summary> Queries </summary>
		private static string GetDbaQuery(string objectType, int serverVersion, string schema)
		{
			// Uses the same keys and result columns as the all_* family, read mostly from dba_*
			// views, which cover every owner.
			switch (objectType)
			{
			case "Table":
				return string.Format(@"SELECT 
  t.*
FROM 
  (SELECT
    owner, table_name, iot_name
  FROM dba_tables
  UNION ALL
  SELECT
    owner, table_name, iot_name
  FROM dba_object_tables
  ) t,
  all_objects o
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
ORDER BY 
  t.table_name", schema);


			case "View":
				return string.Format(@"SELECT v.view_name as object_name
FROM dba_views v  
WHERE v.owner = '{0}' AND v.VIEW_NAME NOT LIKE 'BIN$%'  
ORDER BY v.view_name", schema);

			case "MaterializedView":
				return string.Format(@"SELECT
  o.object_name
FROM 
  dba_objects o
  LEFT JOIN dba_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name  
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", schema);
			case "Columns of Table":
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER, cols.HIDDEN_COLUMN,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN
FROM
  dba_all_tables t,
  dba_tab_cols cols
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
  AND cols.HIDDEN_COLUMN != 'YES'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);

			case "Columns of View":
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE,
cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE 
FROM
  dba_views v,
  dba_tab_cols cols
WHERE
  v.owner = '{0}'
  AND v.VIEW_NAME NOT LIKE 'BIN$%'
  AND v.VIEW_NAME NOT LIKE 'MLOG$_BIN$%'
  AND v.VIEW_NAME != '_NEXT_OBJECT'
  AND v.VIEW_NAME != '_default_auditing_options_'
  AND v.owner = cols.owner
  AND v.VIEW_NAME = cols.table_name
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", schema);

			case "Schema":
				// Same shape as the all_* schema list: owners of any object plus PUBLIC, sorted.
				return string.Format(@"SELECT u.username
FROM dba_users u
WHERE EXISTS (SELECT 1 FROM dba_objects o WHERE o.owner = u.username )
UNION ALL
SELECT 'PUBLIC'
FROM ""PUBLIC"".dual
ORDER BY 1", schema);
			case "Columns of Materialized View":
				return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE
  FROM DBA_TAB_COLS cols
  LEFT JOIN dba_mviews v ON cols.owner = v.owner AND cols.TABLE_NAME = v.mview_name
  WHERE v.OWNER = '{0}' AND v.mview_name not like 'BIN$%'
ORDER BY 
  cols.table_name,
  cols.column_name", schema);
			}
			return String.Empty;
		}

	}
}
