namespace DocumenterBuilders
{
	using Devart.SytaTor;
	using Devart.SytaTor.StringTemplate;
	using Devart.Shell;
	using Devart.Shell.Common.Utils;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static partial class CatalogQueryBuilder
	{
		/// <summary>
		/// Returns the catalog query for the named object properties.
		/// </summary>
		private static string BuildQuery(string name, Devart.SytaTor.IServerInformation serverInformation, string owner, int? currentCon)
		{
			int serverVersion = serverInformation.ServerVersionNumber;
			owner = owner?.Replace("'", "''");
			switch (name)
			{
				#region TableUnitProps
				case "Table":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT 
  t.*,
  o.created,
  o.last_ddl_time,
  c.comments,
  f.flashback_archive_name
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, read_only, status, backed_up, row_movement, result_cache, duration, nested, clustering,
    inmemory, inmemory_priority, inmemory_distribute, inmemory_compression, inmemory_duplicate
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, 'NO' AS read_only, status, backed_up, row_movement, 'DEFAULT' AS result_cache, duration, nested, 'NO' AS clustering,
    inmemory, inmemory_priority, inmemory_distribute, inmemory_compression, inmemory_duplicate
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE' AND c.ORIGIN_CON_ID = {1}
  LEFT JOIN sys.user_flashback_archive_tables f ON o.owner = f.owner_name AND o.object_name = f.table_name
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.secondary = 'N'
ORDER BY
  t.table_name", owner, currentCon);
					}

					if (serverVersion >= 112000)
					{
						return string.Format(@"SELECT 
  t.*,
  o.created,
  o.last_ddl_time,
  c.comments,
  f.flashback_archive_name
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, read_only, status, backed_up, row_movement, result_cache, duration, nested
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, 'NO' AS read_only, status, backed_up, row_movement, 'DEFAULT' AS result_cache, duration, nested
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE'
  LEFT JOIN sys.user_flashback_archive_tables f ON o.owner = f.owner_name AND o.object_name = f.table_name
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.secondary = 'N'
ORDER BY
  t.table_name", owner);
					}

					if (serverVersion >= 111000)
					{
						return string.Format(@"SELECT 
  t.*,
  o.created,
  o.last_ddl_time,
  c.comments,
  f.flashback_archive_name
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, read_only, status, backed_up, row_movement, duration, nested
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging, secondary,
    cluster_name, CLUSTER_OWNER, partitioned, compression, 'NO' AS read_only, status, backed_up, row_movement, duration, nested
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE'
  LEFT JOIN sys.user_flashback_archive_tables f ON o.owner = f.owner_name AND o.object_name = f.table_name
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.secondary = 'N'
ORDER BY
  t.table_name", owner);
					}

					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT 
  t.*,
  o.created,
  o.last_ddl_time,
  o.status,
  c.comments
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, compression, backed_up, row_movement, duration, nested, secondary
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, compression, backed_up, row_movement, duration, nested, secondary
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE'
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.secondary = 'N'
ORDER BY
  t.table_name", owner);
					}

					if (serverVersion >= 92060)
					{
						return string.Format(@"SELECT 
  t.*,
  o.created,
  o.last_ddl_time,
  o.status,
  c.comments
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, compression, backed_up, row_movement, duration, nested
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, compression, backed_up, row_movement, duration, nested
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE'
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
ORDER BY
  t.table_name", owner);
					}

					return string.Format(@"SELECT 
  t.OWNER, t.TABLE_NAME, t.TABLESPACE_NAME, t.IOT_NAME, t.PCT_FREE, t.PCT_USED,
  t.INI_TRANS, t.MAX_TRANS, t.INITIAL_EXTENT, t.NEXT_EXTENT, t.MIN_EXTENTS, t.MAX_EXTENTS,
  t.PCT_INCREASE, t.FREELISTS, t.FREELIST_GROUPS, t.BUFFER_POOL, DEGREE, INSTANCES, CACHE,
  t.IOT_TYPE, t.object_id_type, t.table_type_owner, t.table_type, t.TEMPORARY,
  t.LOGGING, t.CLUSTER_NAME, t.CLUSTER_OWNER, t.PARTITIONED, t.BACKED_UP, t.ROW_MOVEMENT,
  t.DURATION, t.NESTED, o.created, o.last_ddl_time, o.STATUS, c.comments
FROM
  (SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, null AS object_id_type, null AS table_type_owner, null AS table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, backed_up, row_movement, duration, nested
  FROM sys.all_tables
  UNION ALL
  SELECT
    owner, table_name, TABLESPACE_NAME, iot_name,
    pct_free, PCT_USED, ini_trans, max_trans, initial_extent, next_extent, min_extents,
    max_extents, pct_increase, freelists, freelist_groups, buffer_pool, DEGREE, INSTANCES, CACHE,
    iot_type, object_id_type, table_type_owner, table_type, temporary, logging,
    cluster_name, CLUSTER_OWNER, partitioned, backed_up, row_movement, duration, nested
  FROM sys.all_object_tables
  ) t,
  sys.all_objects o
  LEFT JOIN sys.all_tab_comments c ON o.owner = c.owner AND o.object_name = c.table_name AND c.table_type = 'TABLE'
WHERE
  o.object_type = 'TABLE'
  AND o.owner = t.owner
  AND o.object_name = t.table_name
  AND o.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
ORDER BY
  t.table_name", owner);
				#endregion
				#region ViewUnitProps
				case "View":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time,
  v.EDITIONING_VIEW, v.OID_TEXT, v.TYPE_TEXT, v.VIEW_TYPE,
  v.VIEW_TYPE_OWNER, v.TEXT, c.constraint_name, c.generated, vc.COMMENTS
FROM
  sys.all_views v,
  sys.all_objects o,
  (SELECT table_name, OWNER, constraint_name, generated FROM sys.all_constraints WHERE constraint_type IN ('V', 'O')) c,
  (SELECT table_name, OWNER, COMMENTS FROM sys.all_tab_comments WHERE table_type = 'VIEW' AND ORIGIN_CON_ID = {1}) vc
WHERE
  o.object_type = 'VIEW' AND o.object_name = v.view_name AND o.owner = v.owner
  AND o.owner = '{0}'
  AND v.owner = c.owner(+)
  AND v.view_name = c.table_name(+)
  AND v.owner = vc.owner(+)
  AND v.view_name = vc.table_name(+)
  AND v.VIEW_NAME NOT LIKE 'BIN$%' 
ORDER BY
  o.object_name", owner, currentCon);
					}

					if (serverVersion >= 111000)
					{
						return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time,
  v.EDITIONING_VIEW, v.OID_TEXT, v.TYPE_TEXT, v.VIEW_TYPE,
  v.VIEW_TYPE_OWNER, v.TEXT, c.constraint_name, c.generated, vc.COMMENTS
FROM
  sys.all_views v,
  sys.all_objects o,
  (SELECT table_name, OWNER, constraint_name, generated FROM sys.all_constraints WHERE constraint_type IN ('V', 'O')) c,
  (SELECT table_name, OWNER, COMMENTS FROM sys.all_tab_comments WHERE table_type = 'VIEW') vc
WHERE
  o.object_type = 'VIEW' AND o.object_name = v.view_name AND o.owner = v.owner
  AND o.owner = '{0}'
  AND v.owner = c.owner(+)
  AND v.view_name = c.table_name(+)
  AND v.owner = vc.owner(+)
  AND v.view_name = vc.table_name(+)
  AND v.VIEW_NAME NOT LIKE 'BIN$%' 
ORDER BY
  o.object_name", owner);
					}

					return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time,
  v.OID_TEXT, v.TYPE_TEXT, v.VIEW_TYPE, v.VIEW_TYPE_OWNER, v.TEXT, c.constraint_name, c.generated, vc.COMMENTS
FROM
  sys.all_views v,
  sys.all_objects o,
  (SELECT table_name, OWNER, constraint_name, generated FROM sys.all_constraints WHERE constraint_type IN ('V', 'O')) c,
  (SELECT table_name, OWNER, COMMENTS FROM sys.all_tab_comments WHERE table_type = 'VIEW') vc
WHERE
  o.object_type = 'VIEW' AND o.object_name = v.view_name AND o.owner = v.owner
  AND o.owner = '{0}'
  AND v.owner = c.owner(+)
  AND v.view_name = c.table_name(+)
  AND v.owner = vc.owner(+)
  AND v.view_name = vc.table_name(+)
  AND v.VIEW_NAME NOT LIKE 'BIN$%' 
ORDER BY
  o.object_name", owner);
				#endregion
				#region PackageUnitProps
				case "Package":
					return string.Format(@"SELECT p.object_name, p.status, p.created, p.last_ddl_time,
  b.object_name AS body, b.STATUS AS body_status, b.created AS body_created, b.last_ddl_time AS body_last_ddl_time
  FROM sys.all_objects p, (SELECT object_name, owner, status, created, last_ddl_time FROM sys.all_objects WHERE object_type = 'PACKAGE BODY') b
  WHERE p.object_type = 'PACKAGE' AND p.owner = '{0}' AND p.object_name = b.object_name (+) AND p.OBJECT_NAME NOT LIKE 'BIN$%' AND p.owner = b.owner (+)
  ORDER BY p.object_name", owner);
				#endregion
				#region FunctionUnitProps
				case "Function":
					return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time
  FROM sys.all_objects o
  WHERE o.object_type = 'FUNCTION' AND o.OWNER = '{0}' AND o.OBJECT_NAME NOT LIKE 'BIN$%'
  GROUP BY o.object_name, o.status, o.created, o.last_ddl_time
  ORDER BY o.object_name", owner);
				#endregion
				#region ProcedureUnitProps
				case "Procedure":
					return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time
  FROM sys.all_objects o
  WHERE o.object_type = 'PROCEDURE' AND o.OWNER = '{0}' AND o.OBJECT_NAME NOT LIKE 'BIN$%'
  GROUP BY o.object_name, o.status, o.created, o.last_ddl_time
  ORDER BY o.object_name", owner);
				#endregion
				#region TriggerUnitProps
				case "Trigger":
					return string.Format(@"SELECT
  t.TRIGGER_NAME, t.OWNER, t.TRIGGER_TYPE, t.BASE_OBJECT_TYPE, t.TABLE_OWNER, t.TABLE_NAME, t.TRIGGER_BODY, t.TRIGGERING_EVENT, t.REFERENCING_NAMES, t.WHEN_CLAUSE, t.STATUS, t.DESCRIPTION, t.ACTION_TYPE, o.created, o.last_ddl_time
FROM
  sys.all_objects o,
  sys.all_triggers t
WHERE o.object_type = 'TRIGGER'
  AND o.owner = t.owner
  AND t.owner = '{0}'
  AND o.object_name = t.trigger_name
  AND t.trigger_name NOT LIKE 'BIN$%'
ORDER BY t.trigger_name", owner);
				#endregion
				#region ArrayTypeUnitProps
				case "ArrayType":
					return string.Format(@"SELECT t.type_name, o.status, o.created, o.last_ddl_time,
  t.elem_type_mod, t.elem_type_owner, t.elem_type_name,
  t.length, t.precision, t.scale, t.upper_bound
  FROM sys.all_objects o
  INNER JOIN sys.all_coll_types t ON o.OWNER = t.OWNER AND o.OBJECT_NAME = t.TYPE_NAME AND t.coll_type = 'VARYING ARRAY' AND o.subobject_name IS NULL
  WHERE o.OWNER = '{0}' AND t.TYPE_NAME NOT LIKE 'BIN$%'", owner);
				#endregion
				#region TableTypeUnitProps
				case "TableType":
					return string.Format(@"SELECT t.type_name, o.status, o.created, o.last_ddl_time,
  t.elem_type_mod, t.elem_type_owner, t.elem_type_name,
  t.length, t.precision, t.scale, t.upper_bound
  FROM sys.all_objects o
  INNER JOIN sys.all_coll_types t ON o.OWNER = t.OWNER AND o.OBJECT_NAME = t.TYPE_NAME AND t.coll_type = 'TABLE' AND o.subobject_name IS NULL
  WHERE o.OWNER = '{0}' AND t.TYPE_NAME NOT LIKE 'BIN$%'", owner);
				#endregion
				#region ObjectTypeUnitProps
				case "ObjectType":
					return string.Format(@"SELECT t.type_name, o.status, o.created, o.last_ddl_time, b.OBJECT_NAME as body,
  b.STATUS as body_status, b.CREATED AS body_created, b.LAST_DDL_TIME AS body_last_ddl_time
  FROM sys.all_types t
  INNER JOIN sys.all_objects o ON object_type = 'TYPE' AND subobject_name IS NULL AND t.type_name = o.object_name AND t.owner = o.owner
  LEFT JOIN sys.all_objects b ON b.OBJECT_TYPE = 'TYPE BODY' AND t.owner = b.owner AND t.type_name = b.object_name
  WHERE t.typecode = 'OBJECT' AND t.owner = '{0}' AND t.TYPE_NAME NOT LIKE 'BIN$%'
  ORDER BY t.type_name", owner);
				#endregion
				#region MaterializedViewUnitProps
				case "MaterializedView":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT
  o.object_name,
  o.status,
  o.created,
  o.last_ddl_time,
  v.QUERY,
  t.IOT_TYPE,
  v.BUILD_MODE,
  t.TEMPORARY,
  t.DURATION,
  t.CLUSTER_NAME,
  t.CLUSTER_OWNER,
  t.COMPRESSION,
  t.TABLESPACE_NAME,
  t.pct_free,
  t.PCT_USED,
  t.ini_trans,
  t.max_trans,
  t.initial_extent,
  t.next_extent,
  t.min_extents,
  t.max_extents,
  t.pct_increase,
  t.freelists,
  t.freelist_groups,
  t.buffer_pool,
  t.DEGREE,
  t.INSTANCES,
  t.CACHE,
  t.LOGGING,
  s.ERROR,
  t.READ_ONLY,
  s.MASTER_ROLLBACK_SEG,
  s.NEXT,
  t.PARTITIONED,
  s.REFRESH_METHOD AS refresh_type,
  s.START_WITH,
  v.*,
  t.ROW_MOVEMENT,
  t.inmemory, t.inmemory_priority, t.inmemory_distribute, t.inmemory_compression, t.inmemory_duplicate,
  mvc.COMMENTS
FROM 
  sys.all_objects o
  LEFT JOIN sys.all_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name
  LEFT JOIN sys.all_tables t ON o.owner = t.owner AND o.object_name = t.TABLE_NAME
  LEFT JOIN sys.all_snapshots s ON o.owner = s.owner AND o.object_name = s.name
  LEFT JOIN sys.all_MVIEW_COMMENTS mvc ON o.owner = mvc.owner AND o.object_name = mvc.MVIEW_NAME
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", owner);
					}

					if (serverVersion >= 111000)
					{
						return string.Format(@"SELECT
  o.object_name,
  o.status,
  o.created,
  o.last_ddl_time,
  v.QUERY,
  t.IOT_TYPE,
  v.BUILD_MODE,
  t.TEMPORARY,
  t.DURATION,
  t.CLUSTER_NAME,
  t.CLUSTER_OWNER,
  t.COMPRESSION,
  t.TABLESPACE_NAME,
  t.pct_free,
  t.PCT_USED,
  t.ini_trans,
  t.max_trans,
  t.initial_extent,
  t.next_extent,
  t.min_extents,
  t.max_extents,
  t.pct_increase,
  t.freelists,
  t.freelist_groups,
  t.buffer_pool,
  t.DEGREE,
  t.INSTANCES,
  t.CACHE,
  t.LOGGING,
  s.ERROR,
  t.READ_ONLY,
  s.MASTER_ROLLBACK_SEG,
  s.NEXT,
  t.PARTITIONED,
  s.REFRESH_METHOD AS refresh_type,
  s.START_WITH,
  v.*,
  t.ROW_MOVEMENT,
  mvc.COMMENTS
FROM 
  sys.all_objects o
  LEFT JOIN sys.all_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name
  LEFT JOIN sys.all_tables t ON o.owner = t.owner AND o.object_name = t.TABLE_NAME
  LEFT JOIN sys.all_snapshots s ON o.owner = s.owner AND o.object_name = s.name
  LEFT JOIN sys.all_MVIEW_COMMENTS mvc ON o.owner = mvc.owner AND o.object_name = mvc.MVIEW_NAME
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", owner);
					}

					if (serverVersion >= 101000)
					{
						return string.Format(@"SELECT
  o.object_name,
  o.status,
  o.created,
  o.last_ddl_time,
  v.QUERY,
  t.IOT_TYPE,
  v.BUILD_MODE,
  t.TEMPORARY,
  t.DURATION,
  t.CLUSTER_NAME,
  t.CLUSTER_OWNER,
  t.COMPRESSION,
  t.TABLESPACE_NAME,
  t.pct_free,
  t.PCT_USED,
  t.ini_trans,
  t.max_trans,
  t.initial_extent,
  t.next_extent,
  t.min_extents,
  t.max_extents,
  t.pct_increase,
  t.freelists,
  t.freelist_groups,
  t.buffer_pool,
  t.DEGREE,
  t.INSTANCES,
  t.CACHE,
  t.LOGGING,
  s.ERROR,
  v.FAST_REFRESHABLE,
  v.LAST_REFRESH_DATE,
  v.LAST_REFRESH_TYPE,
  s.MASTER_ROLLBACK_SEG,
  s.NEXT,
  t.PARTITIONED,
  v.UNKNOWN_PREBUILT,
  v.REFRESH_METHOD,
  v.REFRESH_MODE,
  s.REFRESH_METHOD AS refresh_type,
  s.START_WITH,
  v.REWRITE_CAPABILITY,
  v.REWRITE_ENABLED,
  v.STALE_SINCE,
  t.ROW_MOVEMENT,
  v.STALENESS,
  v.UPDATABLE,
  v.UPDATE_LOG,
  v.USE_NO_INDEX,
  mvc.COMMENTS
FROM 
  sys.all_objects o
  LEFT JOIN sys.all_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name
  LEFT JOIN sys.all_tables t ON o.owner = t.owner AND o.object_name = t.TABLE_NAME
  LEFT JOIN sys.all_snapshots s ON o.owner = s.owner AND o.object_name = s.name
  LEFT JOIN sys.all_MVIEW_COMMENTS mvc ON o.owner = mvc.owner AND o.object_name = mvc.MVIEW_NAME
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", owner);
					}

					return string.Format(@"SELECT
  o.object_name,
  o.status,
  o.created,
  o.last_ddl_time,
  v.*,
  t.*,
  s.ERROR,
  s.MASTER_ROLLBACK_SEG,
  s.NEXT,
  s.REFRESH_METHOD AS refresh_type,
  s.START_WITH
FROM 
  sys.all_objects o
  LEFT JOIN sys.all_mviews v ON o.owner = v.owner AND o.object_name = v.mview_name
  LEFT JOIN sys.all_tables t ON o.owner = t.owner AND o.object_name = t.TABLE_NAME
  LEFT JOIN sys.all_snapshots s ON o.owner = s.owner AND o.object_name = s.name
WHERE
  (o.object_type = 'MATERIALIZED VIEW' OR o.object_type = 'UNDEFINED') 
  AND v.mview_name not like 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  o.object_name", owner);
				#endregion
				#region MaterializedViewLogUnitProps
				case "MaterializedViewLog":
					return string.Format(@"SELECT
  o.object_name,
  o.owner,
  o.status,
  o.created,
  o.last_ddl_time,
  t.INSTANCES,
  t.LOGGING,
  t.PARTITIONED,
  t.CACHE,
  t.TABLESPACE_NAME,
  t.pct_free,
  t.PCT_USED,
  t.ini_trans,
  t.max_trans,
  t.initial_extent,
  t.next_extent,
  t.min_extents,
  t.max_extents,
  t.pct_increase,
  t.freelists,
  t.freelist_groups,
  t.buffer_pool,
  t.DEGREE,
  l.*
FROM (SELECT * FROM sys.all_mview_logs WHERE LOG_OWNER = '{0}' AND master NOT LIKE 'BIN$%') l
  INNER JOIN sys.all_all_tables t 
    ON l.log_owner = t.owner AND l.log_table = t.table_name
  INNER JOIN (SELECT object_name, owner, status, created, last_ddl_time FROM sys.all_objects WHERE object_type = 'TABLE') o
    ON l.log_owner = o.owner AND l.log_table = o.object_name
ORDER BY
  o.object_name", owner);
				#endregion
				#region ClusterUnitProps
				case "Cluster":
					if (serverVersion >= 111000)
					{
						return string.Format(@"SELECT
  c.cluster_name,
  o.status,
  o.created,
  o.last_ddl_time,
  che.HASH_EXPRESSION,
  c.CLUSTER_TYPE,
  c.HASHKEYS,
  c.SINGLE_TABLE,
  c.KEY_SIZE,
  c.FUNCTION,
  c.DEGREE,
  c.INSTANCES,
  c.CACHE,
  c.TABLESPACE_NAME,
  C.PCT_FREE,
  C.PCT_USED,
  C.INI_TRANS,
  C.MAX_TRANS,
  C.INITIAL_EXTENT,
  C.NEXT_EXTENT,
  C.MIN_EXTENTS,
  C.MAX_EXTENTS,
  C.PCT_INCREASE,
  C.FREELISTS,
  C.FREELIST_GROUPS,
  C.BUFFER_POOL,
  C.DEPENDENCIES,
  t.TEMPORARY,
  t.DURATION,
  t.READ_ONLY,
  t.ROW_MOVEMENT, 
  ot.TABLE_TYPE,
  ot.TABLE_TYPE_OWNER,
  ot.OBJECT_ID_TYPE,
  ot.COMPRESSION,
  i.INDEX_NAME
FROM
  sys.all_objects o
  LEFT JOIN sys.all_clusters c ON c.OWNER = o.OWNER AND c.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN sys.all_cluster_hash_expressions che ON che.OWNER = o.OWNER AND che.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN (SELECT CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, READ_ONLY, ROW_MOVEMENT
              FROM sys.all_tables WHERE OWNER = '{0}' AND CLUSTER_NAME NOT LIKE ' '
              GROUP BY CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, READ_ONLY, ROW_MOVEMENT) t ON c.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_object_tables ot ON ot.CLUSTER_OWNER = t.CLUSTER_OWNER AND ot.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_INDEXES i ON i.TABLE_OWNER = c.OWNER AND i.TABLE_NAME = c.CLUSTER_NAME AND i.TABLE_TYPE = 'CLUSTER'
WHERE
  o.object_type = 'CLUSTER'
  AND c.cluster_name NOT LIKE 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  c.cluster_name", owner);
					}

					if (serverVersion >= 92060)
					{
						return string.Format(@"SELECT
  c.cluster_name,
  o.status,
  o.created,
  o.last_ddl_time,
  che.HASH_EXPRESSION,
  c.CLUSTER_TYPE,
  c.HASHKEYS,
  c.SINGLE_TABLE,
  c.KEY_SIZE,
  c.FUNCTION,
  c.DEGREE,
  c.INSTANCES,
  c.CACHE,
  c.TABLESPACE_NAME,
  C.PCT_FREE,
  C.PCT_USED,
  C.INI_TRANS,
  C.MAX_TRANS,
  C.INITIAL_EXTENT,
  C.NEXT_EXTENT,
  C.MIN_EXTENTS,
  C.MAX_EXTENTS,
  C.PCT_INCREASE,
  C.FREELISTS,
  C.FREELIST_GROUPS,
  C.BUFFER_POOL,
  C.DEPENDENCIES,
  t.TEMPORARY,
  t.DURATION,
  t.ROW_MOVEMENT, 
  ot.TABLE_TYPE,
  ot.TABLE_TYPE_OWNER,
  ot.OBJECT_ID_TYPE,
  ot.COMPRESSION,
  i.INDEX_NAME
FROM
  sys.all_objects o
  LEFT JOIN sys.all_clusters c ON c.OWNER = o.OWNER AND c.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN sys.all_cluster_hash_expressions che ON che.OWNER = o.OWNER AND che.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN (SELECT CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, ROW_MOVEMENT
              FROM sys.all_tables WHERE OWNER = '{0}' AND CLUSTER_NAME NOT LIKE ' '
              GROUP BY CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, ROW_MOVEMENT) t ON c.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_object_tables ot ON ot.CLUSTER_OWNER = t.CLUSTER_OWNER AND ot.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_INDEXES i ON i.TABLE_OWNER = c.OWNER AND i.TABLE_NAME = c.CLUSTER_NAME AND i.TABLE_TYPE = 'CLUSTER'
WHERE
  o.object_type = 'CLUSTER'
  AND c.cluster_name NOT LIKE 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  c.cluster_name", owner);
					}

					return string.Format(@"SELECT
  c.cluster_name,
  o.status,
  o.created,
  o.last_ddl_time,
  che.HASH_EXPRESSION,
  c.CLUSTER_TYPE,
  c.HASHKEYS,
  c.SINGLE_TABLE,
  c.KEY_SIZE,
  c.FUNCTION,
  c.DEGREE,
  c.INSTANCES,
  c.CACHE,
  c.TABLESPACE_NAME,
  C.PCT_FREE,
  C.PCT_USED,
  C.INI_TRANS,
  C.MAX_TRANS,
  C.INITIAL_EXTENT,
  C.NEXT_EXTENT,
  C.MIN_EXTENTS,
  C.MAX_EXTENTS,
  C.PCT_INCREASE,
  C.FREELISTS,
  C.FREELIST_GROUPS,
  C.BUFFER_POOL,
  C.DEPENDENCIES,
  t.TEMPORARY,
  t.DURATION,
  t.ROW_MOVEMENT, 
  ot.TABLE_TYPE,
  ot.TABLE_TYPE_OWNER,
  ot.OBJECT_ID_TYPE,
  i.INDEX_NAME
FROM
  sys.all_objects o
  LEFT JOIN sys.all_clusters c ON c.OWNER = o.OWNER AND c.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN sys.all_cluster_hash_expressions che ON che.OWNER = o.OWNER AND che.CLUSTER_NAME = o.OBJECT_NAME
  LEFT JOIN (SELECT CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, ROW_MOVEMENT
              FROM sys.all_tables WHERE OWNER = '{0}' AND CLUSTER_NAME NOT LIKE ' '
              GROUP BY CLUSTER_NAME, CLUSTER_OWNER, TEMPORARY, DURATION, ROW_MOVEMENT) t ON c.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_object_tables ot ON ot.CLUSTER_OWNER = t.CLUSTER_OWNER AND ot.CLUSTER_NAME = t.CLUSTER_NAME
  LEFT JOIN sys.all_INDEXES i ON i.TABLE_OWNER = c.OWNER AND i.TABLE_NAME = c.CLUSTER_NAME AND i.TABLE_TYPE = 'CLUSTER'
WHERE
  o.object_type = 'CLUSTER'
  AND c.cluster_name NOT LIKE 'BIN$%'
  AND o.OWNER = '{0}'
ORDER BY
  c.cluster_name", owner);
				#endregion
				#region SynonymUnitProps
				case "Synonym":
					return string.Format(@"SELECT o.object_name, o.status, o.created, o.last_ddl_time, s.DB_LINK
  FROM sys.all_objects o 
  INNER JOIN sys.all_synonyms s ON o.OBJECT_TYPE = 'SYNONYM' AND s.OWNER = o.OWNER AND s.SYNONYM_NAME = o.OBJECT_NAME
WHERE
  o.OWNER = '{0}'
  AND o.OBJECT_NAME not like 'BIN$%'
ORDER BY
  o.object_name", owner);
				#endregion
				#region SequenceUnitProps
				case "Sequence":
					if (serverVersion >= 120000)
					{
						return string.Format(@"SELECT s.sequence_name, o.status, o.created, o.last_ddl_time,
  s.min_value, s.max_value, s.increment_by, s.cycle_flag, s.order_flag, s.cache_size, s.last_number, s.session_flag, s.keep_value
FROM
  sys.all_objects o
  LEFT JOIN sys.all_sequences s ON o.object_name = s.sequence_name AND o.owner = s.sequence_owner
WHERE
  o.owner = '{0}' AND o.object_type = 'SEQUENCE' AND s.SEQUENCE_NAME NOT LIKE 'BIN$%' AND s.SEQUENCE_NAME NOT LIKE 'ISEQ$$_%' AND o.secondary = 'N'
ORDER BY
  s.SEQUENCE_NAME", owner);
					}

					return string.Format(@"SELECT s.sequence_name, o.status, o.created, o.last_ddl_time,
  s.min_value, s.max_value, s.increment_by, s.cycle_flag, s.order_flag, s.cache_size, s.last_number
FROM
  sys.all_objects o
  LEFT JOIN sys.all_sequences s ON o.object_name = s.sequence_name AND o.owner = s.sequence_owner
WHERE
  o.owner = '{0}' AND o.object_type = 'SEQUENCE' AND s.SEQUENCE_NAME NOT LIKE 'BIN$%' AND s.SEQUENCE_NAME NOT LIKE 'ISEQ$$_%' AND o.secondary = 'N'
ORDER BY
  s.SEQUENCE_NAME", owner);
				#endregion
				#region DatabaseLinkUnitProps
				case "DatabaseLink":
					return string.Format(@"SELECT * FROM sys.all_db_links WHERE OWNER = '{0}' ORDER BY db_link", owner);
				#endregion
				#region XmlSchemaUnitProps
				case "XmlSchema":
					return string.Format(@"SELECT xs.schema_url
, xs.local
, xs.qual_schema_url
, xs.schema.GETCLOBVAL() AS schema_clob 
FROM sys.all_xml_schemas xs
WHERE xs.owner = '{0}' ORDER BY xs.schema_url", owner);
				#endregion
				#region SchemaUnitProps
				case "Schema":
					return string.Format(@"SELECT u.username
FROM sys.all_users u
WHERE EXISTS (SELECT 1 FROM sys.all_objects o WHERE o.owner = u.username )
UNION ALL
SELECT 'PUBLIC'
FROM ""PUBLIC"".dual
ORDER BY 1", owner);
				#endregion
				#region KeyUnitProps
				case "Table IOT Properties":
					return string.Format(@"SELECT i.TABLE_NAME, i.PCT_THRESHOLD, i.INCLUDE_COLUMN, i.TABLESPACE_NAME, 
  i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents,
  i.pct_increase, i.freelists, i.freelist_groups, i.buffer_pool, t.iot_type 
FROM sys.all_indexes i, 
    (SELECT iot_name, iot_type FROM sys.all_tables 
     WHERE owner = '{0}' AND (iot_type = 'IOT_OVERFLOW' OR iot_type = 'IOT_MAPPING')) t 
WHERE table_owner = '{0}' AND i.index_type LIKE '%IOT - TOP' AND i.table_name = t.iot_name(+) 
ORDER BY i.table_name", owner);

				case "Table Xml Properties":
					return string.Format(@"SELECT t.* FROM sys.all_xml_tables t 
  WHERE t.owner = '{0}' 
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  ORDER BY t.table_name", owner);
				#endregion
				#region KeyColumnUnitProps
				case "Columns of Table":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT 
  cols.*, t.NESTED, ic.GENERATION_TYPE, ic.IDENTITY_OPTIONS, c.COMMENTS, xmlcols.*
FROM
  sys.all_all_tables t,
  sys.all_tab_cols cols
  LEFT JOIN sys.all_tab_identity_cols ic ON ic.owner = cols.owner AND ic.table_name = cols.table_name AND ic.column_name = cols.column_name
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME AND c.ORIGIN_CON_ID = {1}
  LEFT JOIN sys.all_xml_tab_cols xmlcols on xmlcols.owner = cols.owner AND xmlcols.table_name = cols.table_name AND xmlcols.column_name = cols.column_name
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
  AND t.secondary = 'N'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", owner, currentCon);
					}

					if (serverVersion >= 120000)
					{
						return string.Format(@"SELECT 
  cols.*, t.NESTED, ic.GENERATION_TYPE, ic.IDENTITY_OPTIONS, c.COMMENTS, xmlcols.*
FROM
  sys.all_all_tables t,
  sys.all_tab_cols cols
  LEFT JOIN sys.all_tab_identity_cols ic ON ic.owner = cols.owner AND ic.table_name = cols.table_name AND ic.column_name = cols.column_name
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME
  LEFT JOIN sys.all_xml_tab_cols xmlcols on xmlcols.owner = cols.owner AND xmlcols.table_name = cols.table_name AND xmlcols.column_name = cols.column_name
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
  AND t.secondary = 'N'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", owner);
					}

					if (serverVersion >= 102000)
					{
						return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN, cols.HIDDEN_COLUMN, c.COMMENTS, xmlcols.*
FROM
  sys.all_all_tables t,
  sys.all_tab_cols cols
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME
  LEFT JOIN sys.all_xml_tab_cols xmlcols on xmlcols.owner = cols.owner AND xmlcols.table_name = cols.table_name AND xmlcols.column_name = cols.column_name
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
  AND t.secondary = 'N'
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", owner);
					}

					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN, cols.HIDDEN_COLUMN, c.COMMENTS, xmlcols.*
FROM
  sys.all_all_tables t,
  sys.all_tab_cols cols
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME
  LEFT JOIN sys.all_xml_tab_cols xmlcols on xmlcols.owner = cols.owner AND xmlcols.table_name = cols.table_name AND xmlcols.column_name = cols.column_name
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.owner = cols.owner
  AND t.secondary = 'N'
  AND t.table_name = cols.table_name
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", owner);
					}

					return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED, cols.NULLABLE, cols.DATA_DEFAULT, 
  t.NESTED, cols.DATA_TYPE_MOD, cols.VIRTUAL_COLUMN, cols.HIDDEN_COLUMN, c.COMMENTS
FROM
  sys.all_all_tables t,
  sys.all_tab_cols cols
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME
WHERE
  t.owner = '{0}'
  AND t.table_name NOT LIKE 'BIN$%'
  AND t.table_name NOT LIKE 'MLOG$_BIN$%'
  AND t.table_name != '_NEXT_OBJECT'
  AND t.table_name != '_default_auditing_options_'
  AND t.iot_name IS NULL
  AND t.nested = 'NO'
  AND t.owner = cols.owner
  AND t.table_name = cols.table_name
ORDER BY 
  cols.table_name,
  cols.column_id,
  cols.column_name", owner);
				#endregion
				#region KeyIndexView
				case "Table Indexes":
					Dictionary<string, object> indexConditions = new Dictionary<string, object>
					{
						{ "oracle11", serverVersion >= 110000 },
						{ "oracle10", serverVersion >= 100000 },
					};
					return string.Format(IocContainerExtentions.Resolve<IStringTemplate>(ServiceManager.Container).Format(@"SELECT
  i.TABLE_NAME, i.INDEX_NAME, i.INDEX_TYPE, i.UNIQUENESS, i.GENERATED#if(oracle11)#, i.VISIBILITY#endif#, i.TABLESPACE_NAME, i.PARTITIONED, i.STATUS,
  i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents, i.pct_increase, i.freelists,
  i.freelist_groups, i.buffer_pool, i.LOGGING, i.DEGREE, i.INSTANCES, i.COMPRESSION, i.PREFIX_LENGTH, c.CONSTRAINT_NAME, c.CONSTRAINT_TYPE,
  i.PARAMETERS, i.ITYP_OWNER, i.ITYP_NAME
FROM
  (SELECT owner, table_name FROM sys.all_all_tables t
    WHERE 
      t.owner = '{0}'
      AND t.table_name NOT LIKE 'BIN$%'
      AND t.table_name NOT LIKE 'MLOG$_BIN$%'
      AND t.iot_name IS NULL
      AND t.nested = 'NO'
      AND t.table_name != '_NEXT_OBJECT'
      AND t.table_name != '_default_auditing_options_'
#if(oracle10)#
      AND t.secondary = 'N'
#endif#
  ) tab
JOIN sys.all_indexes i
  ON tab.owner = i.table_owner AND i.owner = i.table_owner AND tab.table_name = i.table_name AND i.owner = i.table_owner
LEFT JOIN sys.all_constraints c
  ON i.owner = c.owner AND i.TABLE_NAME = c.TABLE_NAME AND i.INDEX_NAME = c.CONSTRAINT_NAME
WHERE
  i.index_name NOT LIKE 'BIN$%'
ORDER BY 
  i.table_name, i.index_name", indexConditions, '#', '#'), owner);
				#endregion
				#region KeyIndexCluster
				case "Cluster Indexes":
					if (serverVersion >= 110000)
					{
						return string.Format(@"SELECT
  i.TABLE_NAME, i.INDEX_NAME, i.INDEX_TYPE, i.UNIQUENESS, i.VISIBILITY, i.TABLESPACE_NAME, i.PARTITIONED, 
  i.STATUS, i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents,
  i.pct_increase, i.freelists, i.freelist_groups, i.buffer_pool, i.LOGGING, i.DEGREE, i.INSTANCES, i.COMPRESSION, i.PREFIX_LENGTH,
  c.CONSTRAINT_TYPE, c.STATUS, c.VALIDATED, c.DEFERRABLE, c.DEFERRED, c.RELY, c.BAD, c.GENERATED, c.last_change,
  i.PARAMETERS, i.ITYP_OWNER, i.ITYP_NAME
FROM
  (SELECT owner, object_name FROM sys.all_objects WHERE owner = '{0}' AND object_type = 'CLUSTER' AND generated = 'N') o,
  sys.all_indexes i
  LEFT JOIN sys.all_constraints c ON i.owner = c.owner AND i.TABLE_NAME = c.TABLE_NAME AND i.INDEX_NAME = c.INDEX_NAME
WHERE
  o.owner = i.table_owner
  AND i.owner = i.table_owner
  AND o.object_name = i.table_name
  AND i.table_name NOT LIKE 'BIN$_%'
  AND i.table_name NOT LIKE 'MLOG$_BIN$_%'
  AND i.index_name NOT LIKE 'BIN$_%'
ORDER BY 
  i.table_name, i.index_name", owner);
					}

					return string.Format(@"SELECT
  i.TABLE_NAME, i.INDEX_NAME, i.INDEX_TYPE, i.UNIQUENESS, i.TABLESPACE_NAME, i.PARTITIONED, 
  i.STATUS, i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents,
  i.pct_increase, i.freelists, i.freelist_groups, i.buffer_pool, i.LOGGING, i.DEGREE, i.INSTANCES, i.COMPRESSION, i.PREFIX_LENGTH,
  c.CONSTRAINT_TYPE, c.STATUS, c.VALIDATED, c.DEFERRABLE, c.DEFERRED, c.RELY, c.BAD, c.GENERATED, c.last_change,
  i.PARAMETERS, i.ITYP_OWNER, i.ITYP_NAME
FROM
  (SELECT owner, object_name FROM sys.all_objects WHERE owner = '{0}' AND object_type = 'CLUSTER' AND generated = 'N') o,
  sys.all_indexes i
  LEFT JOIN sys.all_constraints c ON i.owner = c.owner AND i.TABLE_NAME = c.TABLE_NAME AND i.INDEX_NAME = c.INDEX_NAME
WHERE
  o.owner = i.table_owner
  AND i.owner = i.table_owner
  AND o.object_name = i.table_name
  AND i.table_name NOT LIKE 'BIN$_%'
  AND i.table_name NOT LIKE 'MLOG$_BIN$_%'
  AND i.index_name NOT LIKE 'BIN$_%'
ORDER BY 
  i.table_name, i.index_name", owner);
				#endregion
				#region KeyIndexColumnTable
				case "Index Columns of Table":
					return string.Format(IocContainerExtentions.Resolve<IStringTemplate>(ServiceManager.Container).Format(@"SELECT
  ind_c.table_name,
  ind_c.column_name,
  ind_c.index_name,
  ind_c.descend
FROM (SELECT * FROM sys.all_ind_columns WHERE table_name NOT LIKE 'BIN$%' AND index_name NOT LIKE 'BIN$%') ind_c
INNER JOIN
  (SELECT
      owner,
      table_name
    FROM
      sys.all_all_tables t 
    WHERE t.owner = '{0}' 
    AND t.iot_name IS NULL AND t.table_name NOT LIKE 'BIN$%' 
    AND t.nested = 'NO'
#if(oracle10)#
    AND t.secondary = 'N'
#endif#
    AND t.table_name NOT LIKE 'MLOG$_BIN$%' AND t.table_name != '_NEXT_OBJECT'
    AND t.table_name != '_default_auditing_options_') tbl
  ON tbl.owner = ind_c.table_owner AND ind_c.index_owner = ind_c.table_owner AND tbl.table_name = ind_c.table_name
JOIN sys.all_indexes i
  ON i.table_owner = ind_c.table_owner AND i.table_name = ind_c.table_name AND i.index_name = ind_c.index_name AND i.owner = i.table_owner
ORDER BY
  ind_c.table_name,
  ind_c.index_name,
  ind_c.column_position", Enumerable.Repeat(new KeyValuePair<string, object>("oracle10", serverVersion >= 100000), 1), '#', '#'), owner);
				#endregion
				#region KeyIndexColumnCluster
				case "Index Columns of Cluster":
					return string.Format(@"SELECT 
  ind_c.index_name,
  ind_c.column_name,
  ind_c.table_name,
  ind_c.descend
FROM (SELECT * FROM sys.all_ind_columns WHERE index_owner = '{0}' AND table_name NOT LIKE 'BIN$%' AND index_name NOT LIKE 'BIN$%') ind_c
     INNER JOIN (SELECT cluster_name FROM sys.all_clusters WHERE owner = '{0}') cll
     ON ind_c.table_name = cll.cluster_name
ORDER BY
  ind_c.table_name,
  ind_c.index_name,
  ind_c.column_position", owner);
				#endregion
				#region KeyForeign
				case "Table Foreign Keys":
					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT
  c1.CONSTRAINT_NAME, c1.TABLE_NAME, c1.DELETE_RULE, c1.STATUS,
  c1.VALIDATED, c1.DEFERRABLE, c1.DEFERRED, c1.SEARCH_CONDITION, c1.RELY, 
  c1.BAD, c1.GENERATED, c1.last_change, c1.R_OWNER, c1.R_CONSTRAINT_NAME,
  CASE WHEN c1.r_owner IS NOT NULL THEN
    (SELECT table_name 
     FROM sys.all_constraints
     WHERE constraint_type IN ('P', 'U')
           AND owner = c1.r_owner
           AND constraint_name = c1.r_constraint_name) 
  END AS r_table
FROM  (SELECT * 
       FROM sys.all_constraints
       WHERE owner = '{0}'
             AND constraint_type IN ('R')
             AND constraint_name NOT LIKE 'BIN$%') c1
  INNER JOIN 
      (SELECT table_name
       FROM sys.all_all_tables t
       WHERE owner = '{0}'
       AND t.table_name NOT LIKE 'BIN$%'
       AND t.table_name NOT LIKE 'MLOG$_BIN$%'
       AND t.table_name != '_NEXT_OBJECT'
       AND t.table_name != '_default_auditing_options_'
       AND t.secondary = 'N'
       AND t.iot_name IS NULL) tab
    ON c1.table_name = tab.table_name
ORDER BY
  c1.table_name,
  c1.constraint_type,
  c1.constraint_name", owner);
					}

					return string.Format(@"SELECT
  c1.CONSTRAINT_NAME, c1.TABLE_NAME, c1.DELETE_RULE, c1.STATUS,
  c1.VALIDATED, c1.DEFERRABLE, c1.DEFERRED, c1.SEARCH_CONDITION, c1.RELY, 
  c1.BAD, c1.GENERATED, c1.last_change, c1.R_OWNER, c1.R_CONSTRAINT_NAME,
  CASE WHEN c1.r_owner IS NOT NULL THEN
    (SELECT table_name 
     FROM sys.all_constraints
     WHERE constraint_type IN ('P', 'U')
           AND owner = c1.r_owner
           AND constraint_name = c1.r_constraint_name) 
  END AS r_table
FROM  (SELECT * 
       FROM sys.all_constraints
       WHERE owner = '{0}'
             AND constraint_type IN ('R')
             AND constraint_name NOT LIKE 'BIN$%') c1
  INNER JOIN 
      (SELECT table_name
       FROM sys.all_all_tables t
       WHERE owner = '{0}'
       AND t.table_name NOT LIKE 'BIN$%'
       AND t.table_name NOT LIKE 'MLOG$_BIN$%'
       AND t.table_name != '_NEXT_OBJECT'
       AND t.table_name != '_default_auditing_options_'
       AND t.iot_name IS NULL) tab
    ON c1.table_name = tab.table_name
ORDER BY
  c1.table_name,
  c1.constraint_type,
  c1.constraint_name", owner);
				#endregion
				#region ForeignColumnTable
				case "ForeignKeyColumns/Table":
					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT tab.table_name
     , cons.constraint_name
     , cols.column_name
     , CASE
       WHEN cons.r_owner IS NOT NULL THEN
           (SELECT column_name
            FROM
                sys.all_cons_columns
            WHERE
                owner = cons.r_owner
                AND constraint_name NOT LIKE 'BIN$%'
                AND constraint_name = cons.r_constraint_name
                AND position = cols.position)
       END AS ref_column
FROM
    (SELECT *
     FROM
         sys.all_all_tables t
     WHERE
         owner = '{0}'
         AND t.table_name NOT LIKE 'BIN$%'
         AND t.table_name NOT LIKE 'MLOG$_BIN$%'
         AND t.table_name != '_NEXT_OBJECT'
         AND t.table_name != '_default_auditing_options_'
         AND t.secondary = 'N'
         AND t.iot_name IS NULL) tab
     INNER JOIN (SELECT table_name
                 , constraint_name
                 , r_owner
                 , r_constraint_name
            FROM
                sys.all_constraints
            WHERE
                owner = '{0}' AND constraint_type IN ('R') AND constraint_name NOT LIKE 'BIN$%') cons
    ON tab.table_name = cons.table_name
    INNER JOIN (SELECT column_name
                     , position
                     , constraint_name
                FROM
                    sys.all_cons_columns
                WHERE
                    owner = '{0}'
                    AND table_name NOT LIKE 'BIN$%'
                    AND table_name != '_NEXT_OBJECT'
                    AND table_name != '_default_auditing_options_'
                    AND constraint_name NOT LIKE 'BIN$%') cols
        ON cons.constraint_name = cols.constraint_name
ORDER BY
    tab.table_name
  , cons.constraint_name
  , cols.position", owner);
					}

					return string.Format(@"SELECT tab.table_name
     , cons.constraint_name
     , cols.column_name
     , CASE
       WHEN cons.r_owner IS NOT NULL THEN
           (SELECT column_name
            FROM
                sys.all_cons_columns
            WHERE
                owner = cons.r_owner
                AND constraint_name NOT LIKE 'BIN$%'
                AND constraint_name = cons.r_constraint_name
                AND position = cols.position)
       END AS ref_column
FROM
    (SELECT *
     FROM
         sys.all_all_tables t
     WHERE
         owner = '{0}'
         AND t.table_name NOT LIKE 'BIN$%'
         AND t.table_name NOT LIKE 'MLOG$_BIN$%'
         AND t.table_name != '_NEXT_OBJECT'
         AND t.table_name != '_default_auditing_options_'
         AND t.iot_name IS NULL) tab
     INNER JOIN (SELECT table_name
                 , constraint_name
                 , r_owner
                 , r_constraint_name
            FROM
                sys.all_constraints
            WHERE
                owner = '{0}' AND constraint_type IN ('R') AND constraint_name NOT LIKE 'BIN$%') cons
    ON tab.table_name = cons.table_name
    INNER JOIN (SELECT column_name
                     , position
                     , constraint_name
                FROM
                    sys.all_cons_columns
                WHERE
                    owner = '{0}'
                    AND table_name NOT LIKE 'BIN$%'
                    AND table_name != '_NEXT_OBJECT'
                    AND table_name != '_default_auditing_options_'
                    AND constraint_name NOT LIKE 'BIN$%') cols
        ON cons.constraint_name = cols.constraint_name
ORDER BY
    tab.table_name
  , cons.constraint_name
  , cols.position", owner);
				#endregion
				#region ForeignColumnMView
				case "ForeignKeyColumns/MView":
					return string.Format(@"SELECT tab.MVIEW_NAME AS table_name
     , cons.constraint_name
     , cols.column_name
     , CASE
       WHEN cons.r_owner IS NOT NULL THEN
           (SELECT column_name
            FROM
                sys.all_cons_columns
            WHERE
                owner = cons.r_owner
                AND constraint_name NOT LIKE 'BIN$%'
                AND constraint_name = cons.r_constraint_name
                AND position = cols.position)
       END AS ref_column
FROM
    (SELECT MVIEW_NAME
     FROM
         sys.all_MVIEWS
     WHERE
         owner = '{0}'
         AND MVIEW_NAME NOT LIKE 'BIN$%'
     ) tab
     INNER JOIN (SELECT table_name
                 , constraint_name
                 , r_owner
                 , r_constraint_name
            FROM
                sys.all_constraints
            WHERE
                owner = '{0}' AND constraint_type IN ('R') AND constraint_name NOT LIKE 'BIN$%') cons
    ON tab.MVIEW_NAME = cons.table_name
    INNER JOIN (SELECT column_name
                     , position
                     , constraint_name
                FROM
                    sys.all_cons_columns
                WHERE
                    owner = '{0}'
                    AND table_name NOT LIKE 'BIN$%' AND constraint_name NOT LIKE 'BIN$%') cols
        ON cons.constraint_name = cols.constraint_name
ORDER BY
    table_name
  , cons.constraint_name
  , cols.position", owner);
				#endregion
				#region KeyConstr
				case "Table Contstraints":
					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT
  c1.CONSTRAINT_NAME, c1.TABLE_NAME, c1.CONSTRAINT_TYPE, c1.STATUS,
  c1.VALIDATED, c1.DEFERRABLE, c1.DEFERRED, c1.SEARCH_CONDITION,
  c1.RELY, c1.BAD, c1.GENERATED, c1.last_change, c1.INDEX_NAME
FROM  (SELECT * 
       FROM sys.all_constraints
       WHERE owner = '{0}'
             AND constraint_type IN ('C', 'U', 'P')
             AND constraint_name NOT LIKE 'BIN$%') c1
  INNER JOIN 
      (SELECT table_name
       FROM sys.all_all_tables t
       WHERE owner = '{0}'
       AND t.table_name NOT LIKE 'BIN$%'
       AND t.table_name NOT LIKE 'MLOG$_BIN$%'
       AND t.table_name != '_NEXT_OBJECT'
       AND t.table_name != '_default_auditing_options_'
       AND t.iot_name IS NULL
       AND t.nested = 'NO'
       AND t.secondary = 'N') tab
    ON c1.table_name = tab.table_name
ORDER BY
  c1.table_name,
  c1.constraint_name,
  c1.constraint_type", owner);
					}

					return string.Format(@"SELECT
  c1.CONSTRAINT_NAME, c1.TABLE_NAME, c1.CONSTRAINT_TYPE, c1.STATUS,
  c1.VALIDATED, c1.DEFERRABLE, c1.DEFERRED, c1.SEARCH_CONDITION,
  c1.RELY, c1.BAD, c1.GENERATED, c1.last_change, c1.INDEX_NAME
FROM  (SELECT * 
       FROM sys.all_constraints
       WHERE owner = '{0}'
             AND constraint_type IN ('C', 'U', 'P')
             AND constraint_name NOT LIKE 'BIN$%') c1
  INNER JOIN 
      (SELECT table_name
       FROM sys.all_all_tables t
       WHERE owner = '{0}'
       AND t.table_name NOT LIKE 'BIN$%'
       AND t.table_name NOT LIKE 'MLOG$_BIN$%'
       AND t.table_name != '_NEXT_OBJECT'
       AND t.table_name != '_default_auditing_options_'
       AND t.iot_name IS NULL
       AND t.nested = 'NO') tab
    ON c1.table_name = tab.table_name
ORDER BY
  c1.table_name,
  c1.constraint_name,
  c1.constraint_type", owner);
				#endregion
				#region KeyConstrUniqueColumn
				case "Table Unique Contstraint Columns":
					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_all_tables t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND t.nested = 'NO'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('U', 'P')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.table_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
  AND t.secondary = 'N'
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);
					}

					return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_all_tables t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND t.nested = 'NO'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('U', 'P')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.table_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);
				#endregion
				#region KeyConstrCheck
				case "Table Check Contstraint Columns":
					if (serverVersion >= 100000)
					{
						return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_all_tables t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND t.nested = 'NO'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('C')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.table_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
  AND t.secondary = 'N'
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);
					}

					return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_all_tables t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND t.nested = 'NO'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('C')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.table_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);
				#endregion
				#region KeyIndexViewColumn
				case "Columns of View":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, c.COMMENTS
FROM
  sys.all_views v,
  sys.all_tab_columns cols
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME AND c.ORIGIN_CON_ID = {1}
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
  cols.column_name", owner, currentCon);
					}

					return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, c.COMMENTS
FROM
  sys.all_views v,
  sys.all_tab_columns cols
  LEFT JOIN sys.all_col_comments c ON cols.owner = c.owner AND cols.TABLE_NAME = c.TABLE_NAME AND cols.COLUMN_NAME = c.COLUMN_NAME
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
  cols.column_name", owner);
				#endregion
				#region KeyView
				case "View Constraints":
					return string.Format(@"SELECT
  cons.table_name AS view_name,
  cons.constraint_name,
  cons.CONSTRAINT_TYPE,
  cons.STATUS,
  cons.VALIDATED,
  cons.DEFERRABLE,
  cons.DEFERRED,
  cons.RELY,
  cons.GENERATED,
  cons.BAD,
  cons.last_change
FROM 
  sys.all_objects o,
  sys.all_constraints cons
WHERE o.owner = '{0}'
  AND o.object_type = 'VIEW' 
  AND o.owner = cons.owner
  AND o.object_name = cons.table_name
  AND cons.constraint_type IN ('U', 'P')
ORDER BY
 cons.table_name,
 cons.constraint_name", owner);

				#endregion
				#region KeyViewCol
				case "View Constraint Columns":
					return string.Format(@"SELECT
cons.table_name AS view_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_objects o,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE o.owner = '{0}'
  AND o.object_type = 'VIEW' 
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('U', 'P')
  AND o.owner = cons.owner
  AND o.object_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);

				#endregion
				#region KeyViewForeign
				case "View Foreign Keys":
					return string.Format(@"SELECT
  c1.table_name AS view_name, c1.owner,
  c1.constraint_name, c1.DELETE_RULE, c1.STATUS,
  c1.VALIDATED, c1.DEFERRABLE, c1.DEFERRED, c1.RELY,
  c1.BAD, c1.GENERATED, c1.last_change, c1.R_OWNER,
  CASE WHEN c1.r_owner IS NOT NULL THEN
    (SELECT table_name 
     FROM sys.all_constraints
     WHERE constraint_type IN ('P', 'U')
           AND owner = c1.r_owner
           AND constraint_name = c1.r_constraint_name) 
  END AS r_view
FROM 
  sys.all_constraints c1,
  sys.all_constraints c2,
  (SELECT view_name
   FROM sys.all_views v
   WHERE owner = '{0}') v
WHERE c1.owner = '{0}'
  AND c1.table_name = v.view_name
  AND c1.constraint_type IN ('R')
  AND c1.constraint_name NOT LIKE 'BIN$%'
  AND c1.r_owner = c2.owner (+)
  AND c1.r_constraint_name = c2.constraint_name (+)
ORDER BY
  c1.table_name,
  c1.constraint_type,
  c1.constraint_name", owner);

				#endregion
				#region KeyViewForeignCol
				case "View Foreign Key Columns":
					return string.Format(@"SELECT
cons.table_name AS view_name,
cons.constraint_name,
cols.column_name,
CASE WHEN cons.r_owner IS NOT NULL THEN
   ( SELECT column_name FROM sys.all_cons_columns
     WHERE constraint_type IN ('R') AND owner = cons.r_owner AND constraint_name = cons.r_constraint_name AND position = cols.position)
     END AS ref_column
FROM 
  sys.all_objects o,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE o.owner = '{0}'
  AND o.object_type = 'VIEW' 
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('R')
  AND o.owner = cons.owner
  AND o.object_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);

				#endregion
				#region FunctionSource
				case "Function Source Text":
					return string.Format(@" SELECT NAME, TEXT  
  FROM sys.all_source 
  WHERE type = 'FUNCTION' AND OWNER = '{0}'
  ORDER BY NAME, LINE", owner);
				#endregion
				#region FunctionParam
				case "Parameters":
					if (serverVersion >= 120000)
					{
						return string.Format(@"SELECT object_name, argument_name, OVERLOAD,
data_type, in_out, data_length, data_precision, data_scale, CHAR_LENGTH
  FROM sys.all_arguments
  WHERE owner = '{0}' AND data_level = 0 AND package_name IS NULL
  GROUP BY object_name, POSITION, argument_name, OVERLOAD, data_type, in_out, data_length, data_precision, data_scale, CHAR_LENGTH
  ORDER BY object_name, position", owner);
					}
					return string.Format(@"SELECT object_name, argument_name, OVERLOAD,
data_type, in_out, data_length, data_precision, data_scale, CHAR_LENGTH
  FROM sys.all_arguments
  WHERE owner = '{0}' AND data_level = 0 AND package_name IS NULL
  ORDER BY object_name, position", owner);

				#endregion
				#region ProcedureSource
				case "Procedure Source Text":
					return string.Format(@" SELECT NAME, TEXT  
  FROM sys.all_source 
  WHERE type = 'PROCEDURE' AND OWNER = '{0}'
  ORDER BY NAME, LINE", owner);

				#endregion
				#region PackageSource
				case "Package Source Text":
					return string.Format(@"SELECT NAME, TEXT  
  FROM sys.all_source 
  WHERE type = 'PACKAGE' AND OWNER = '{0}'
  ORDER BY NAME, LINE", owner);

				#endregion
				#region PackageBodySource
				case "Package Body Source Text":
					return string.Format(@" SELECT s.NAME, s.TEXT  
  FROM sys.all_SOURCE s 
  WHERE s.TYPE = 'PACKAGE BODY' AND s.OWNER = '{0}'
  ORDER BY s.NAME, s.LINE", owner);

				#endregion
				#region PackageMethod
				case "Package Routines":
					if (serverVersion >= 121020)
					{
						return string.Format(@"SELECT procedure_name AS object_name,
       p.object_name AS package_name,
       p.overload,
       MIN(args.position) AS object_type
  FROM sys.all_procedures p
    LEFT JOIN sys.all_arguments args
      ON p.object_id = args.object_id
      AND p.subprogram_id = args.subprogram_id
  WHERE p.owner = '{0}'
    AND p.procedure_name IS NOT NULL
  GROUP BY procedure_name,
           p.object_name,
           p.overload
  ORDER BY p.object_name,
           p.procedure_name", owner);
					}

					return string.Format(@"SELECT object_name,
       package_name,
       overload,
       MIN(position) AS object_type
  FROM sys.all_arguments
  WHERE owner = '{0}'
  GROUP BY object_name,
           overload,
           package_name
  ORDER BY package_name,
           object_name", owner);

				#endregion
				#region ObjectTypeSource
				case "ObjectType Source Text":
					return string.Format(@"SELECT s.NAME, s.TEXT  
  FROM sys.all_source s
  INNER JOIN sys.all_types t ON t.typecode = 'OBJECT' AND t.OWNER = s.OWNER AND t.TYPE_NAME = s.NAME
  WHERE s.type = 'TYPE' AND s.OWNER = '{0}'
  ORDER BY s.NAME, s.LINE", owner);

				#endregion
				#region ObjectTypeBodySource
				case "Object Type Body Source Text":
					return string.Format(@" SELECT s.NAME, s.TEXT  
  FROM sys.all_SOURCE s 
  WHERE s.TYPE = 'TYPE BODY' AND s.OWNER = '{0}'
  ORDER BY s.NAME, s.LINE", owner);

				#endregion
				#region MaterializedViewColumns
				case "Columns of Materialized View":
					if (serverVersion < 121020)
					{
						return FormatServerTemplate(serverInformation, string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED,
  cols.NULLABLE, cols.DATA_DEFAULT, cols.DATA_TYPE_MOD
#if(default_on_null)#
  , cols.DEFAULT_ON_NULL
#endif#
  FROM sys.all_TAB_COLS cols
  LEFT JOIN sys.all_mviews v ON cols.owner = v.owner AND cols.TABLE_NAME = v.mview_name
  WHERE v.OWNER = '{0}' AND v.mview_name not like 'BIN$%'
ORDER BY 
  cols.table_name,
  cols.column_name", owner));
					}
					return string.Format(@"SELECT cols.TABLE_NAME, cols.COLUMN_NAME, cols.DATA_TYPE, cols.DATA_TYPE_OWNER,
  cols.CHAR_LENGTH, cols.DATA_LENGTH, cols.DATA_PRECISION, cols.DATA_SCALE, cols.CHAR_USED,
  cols.NULLABLE, cols.DATA_DEFAULT, cols.DATA_TYPE_MOD, cols.DEFAULT_ON_NULL
  FROM sys.all_TAB_COLS cols
  LEFT JOIN sys.all_mviews v ON cols.owner = v.owner AND cols.TABLE_NAME = v.mview_name
  WHERE v.OWNER = '{0}' AND v.mview_name not like 'BIN$%'
ORDER BY 
  cols.table_name,
  cols.column_name", owner);

				#endregion
				#region MaterializedViewConstr
				case "MaterializedView Contstraints":
					return string.Format(@"SELECT
  c1.CONSTRAINT_NAME, c1.TABLE_NAME, c1.CONSTRAINT_TYPE, c1.STATUS, c1.VALIDATED, c1.DEFERRABLE,
  c1.DEFERRED, c1.SEARCH_CONDITION, c1.RELY, c1.BAD, c1.GENERATED, c1.last_change, c1.INDEX_NAME,
  c1.DELETE_RULE, c1.R_OWNER, c1.R_CONSTRAINT_NAME,
  CASE WHEN c1.r_owner IS NOT NULL THEN
    (SELECT table_name 
     FROM sys.all_constraints
     WHERE constraint_type IN ('P', 'U')
           AND owner = c1.r_owner
           AND constraint_name = c1.r_constraint_name) 
  END AS r_table
FROM  (SELECT * 
       FROM sys.all_constraints
       WHERE owner = '{0}'
             AND constraint_type IN ('C', 'U', 'P', 'R')
             AND constraint_name NOT LIKE 'BIN$%') c1
  INNER JOIN 
      (SELECT mview_name
       FROM sys.all_mviews t
       WHERE owner = '{0}'
       AND t.mview_name NOT LIKE 'BIN$%'
       AND t.mview_name NOT LIKE 'MLOG$_BIN$%'
       AND t.mview_name != '_NEXT_OBJECT'
       AND t.mview_name != '_default_auditing_options_'
       ) tab
    ON c1.table_name = tab.mview_name
ORDER BY
  c1.table_name,
  c1.constraint_name,
  c1.constraint_type", owner);

				#endregion
				#region MaterializedViewConstrUniqueColumn
				case "Materialized View Unique Contstraint Columns":
					return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_mviews t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('U', 'P')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.mview_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);
				#endregion
				#region MaterializedViewConstrCheck
				case "Materialized View Check Contstraint Columns":
					return string.Format(@"SELECT
cons.table_name,
cons.constraint_name,
cols.column_name
FROM 
  sys.all_mviews t,
  sys.all_constraints cons,
  sys.all_cons_columns cols
WHERE t.owner = '{0}'
  AND cons.table_name NOT LIKE 'BIN$%'
  AND cons.constraint_type IN ('C')
  AND cons.constraint_name NOT LIKE 'BIN$%'
  AND t.owner = cons.owner
  AND t.mview_name = cons.table_name
  AND cons.owner = cols.owner
  AND cons.constraint_name = cols.constraint_name
ORDER BY
 cons.table_name,
 cons.constraint_name,
 cols.position", owner);

				#endregion
				#region MaterializedViewIndex
				case "Materialized View Indexes":
					if (serverVersion >= 110000)
					{
						return string.Format(@"SELECT
  i.TABLE_NAME, i.INDEX_NAME, i.INDEX_TYPE, i.UNIQUENESS, i.VISIBILITY, i.TABLESPACE_NAME, i.PARTITIONED, i.COMPRESSION, i.PREFIX_LENGTH, 
  i.STATUS, i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents,
  i.pct_increase, i.freelists, i.freelist_groups, i.buffer_pool, i.LOGGING, i.DEGREE, i.INSTANCES,
  c.CONSTRAINT_TYPE, c.STATUS, c.VALIDATED, c.DEFERRABLE, c.DEFERRED, c.RELY, c.BAD, c.GENERATED, c.last_change,
  i.PARAMETERS, i.ITYP_OWNER, i.ITYP_NAME
FROM
  (SELECT owner, MVIEW_NAME FROM sys.all_MVIEWS v
   WHERE 
    v.owner = '{0}'
    AND v.MVIEW_NAME NOT LIKE 'BIN$%'
    AND v.MVIEW_NAME NOT LIKE 'MLOG$_BIN$%'
    AND v.MVIEW_NAME != '_NEXT_OBJECT'
    AND v.MVIEW_NAME != '_default_auditing_options_'
    ) vw,
  sys.all_indexes i
  LEFT JOIN sys.all_constraints c ON i.owner = c.owner AND i.TABLE_NAME = c.TABLE_NAME AND i.INDEX_NAME = c.CONSTRAINT_NAME
WHERE
  vw.owner = i.table_owner
  AND i.owner = i.table_owner
  AND vw.MVIEW_NAME = i.table_name
  AND i.index_name NOT LIKE 'BIN$%'
ORDER BY 
  i.table_name, i.index_name", owner);
					}

					return string.Format(@"SELECT
  i.TABLE_NAME, i.INDEX_NAME, i.INDEX_TYPE, i.UNIQUENESS, i.TABLESPACE_NAME, i.PARTITIONED, i.COMPRESSION, i.PREFIX_LENGTH, 
  i.STATUS, i.pct_free, i.ini_trans, i.initial_extent, i.next_extent, i.max_trans, i.min_extents, i.max_extents,
  i.pct_increase, i.freelists, i.freelist_groups, i.buffer_pool, i.LOGGING, i.DEGREE, i.INSTANCES,
  c.CONSTRAINT_TYPE, c.STATUS, c.VALIDATED, c.DEFERRABLE, c.DEFERRED, c.RELY, c.BAD, c.GENERATED, c.last_change,
  i.PARAMETERS, i.ITYP_OWNER, i.ITYP_NAME
FROM
  (SELECT owner, MVIEW_NAME FROM sys.all_MVIEWS v
   WHERE 
    v.owner = '{0}'
    AND v.MVIEW_NAME NOT LIKE 'BIN$%'
    AND v.MVIEW_NAME NOT LIKE 'MLOG$_BIN$%'
    AND v.MVIEW_NAME != '_NEXT_OBJECT'
    AND v.MVIEW_NAME != '_default_auditing_options_'
    ) vw,
  sys.all_indexes i
  LEFT JOIN sys.all_constraints c ON i.owner = c.owner AND i.TABLE_NAME = c.TABLE_NAME AND i.INDEX_NAME = c.CONSTRAINT_NAME
WHERE
  vw.owner = i.table_owner
  AND i.owner = i.table_owner
  AND vw.MVIEW_NAME = i.table_name
  AND i.index_name NOT LIKE 'BIN$%'
ORDER BY 
  i.table_name, i.index_name", owner);

				#endregion
				#region MaterializedViewIndexColumn
				case "Index Columns of Materialized View":
					return string.Format(@"SELECT
 ind_c.table_name,
 ind_c.column_name,
 ind_c.index_name,
 ind_c.descend
FROM sys.all_ind_columns ind_c
  LEFT JOIN sys.all_MVIEWS mv ON ind_c.table_name = mv.MVIEW_NAME
WHERE mv.owner = '{0}' 
  AND mv.OWNER = ind_c.INDEX_OWNER
  AND mv.MVIEW_NAME NOT LIKE 'BIN$%'
  AND mv.MVIEW_NAME NOT LIKE 'MLOG$_BIN$%'
  AND mv.MVIEW_NAME != '_NEXT_OBJECT'
  AND mv.MVIEW_NAME != '_default_auditing_options_'
  AND ind_c.index_name NOT LIKE 'BIN$%'
ORDER BY
 ind_c.table_name,
 ind_c.index_name,
 ind_c.column_position", owner);

				#endregion
				#region MaterializedViewLogColumn
				case "Columns of Materialized View Log":
					return string.Format(@"SELECT
  mvl.log_table,
  tc.column_name,
  tc.data_type,
  CASE WHEN EXISTS (
    SELECT 1 
    FROM 
      sys.all_cons_columns
    WHERE
      column_name = tc.column_name
      AND owner = '{0}'
      AND table_name = mvl.master
      AND constraint_name = (SELECT
                               constraint_name
                             FROM
                               sys.all_constraints
                              WHERE constraint_type = 'P'
                              AND owner='{0}'
                              AND table_name = mvl.master))
    THEN 'YES' ELSE 'NO' END AS primary
FROM (SELECT log_table, master FROM sys.all_mview_logs WHERE log_owner = '{0}') mvl,
     (SELECT table_name, column_name, data_type FROM sys.all_tab_columns WHERE owner= '{0}'
        AND column_name = REPLACE(column_name,'$','')) tc
WHERE
  mvl.log_table = tc.table_name
  AND tc.table_name NOT LIKE 'BIN$%'
ORDER BY
  tc.table_name,
  tc.column_name", owner);
				#endregion
				#region KeyClusterColumn
				case "Columns of Cluster":
					return string.Format(@"SELECT
  c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.CHAR_LENGTH, c.DATA_LENGTH, c.DATA_PRECISION, c.DATA_SCALE, c.CHAR_USED
FROM
  sys.all_tab_cols c,
  (SELECT object_name FROM sys.all_objects WHERE object_type = 'CLUSTER' and owner = '{0}') tt
WHERE
  OWNER = '{0}'
  AND c.table_name = tt.object_name
  AND c.table_name NOT LIKE 'BIN$%'
ORDER BY
  table_name,
  column_id", owner);

				#endregion
				#region SynonymObject
				case "Synonym Base Object Properties":
					return string.Format(@"SELECT s.SYNONYM_NAME, s.table_owner, s.table_name, t.OBJECT_TYPE
  FROM sys.all_synonyms s
  LEFT JOIN sys.all_objects t ON t.OWNER = s.TABLE_OWNER AND t.OBJECT_NAME = s.TABLE_NAME AND t.SUBOBJECT_NAME IS NULL
   AND t.OBJECT_TYPE IN ('TABLE', 'VIEW', 'PACKAGE', 'FUNCTION', 'PROCEDURE', 'TYPE', 'SEQUENCE', 'SYNONYM', 'MATERIALIZED VIEW', 'JAVA SOURCE')
WHERE
  s.OWNER = '{0}'
  AND s.SYNONYM_NAME not like 'BIN$%'
ORDER BY
  s.SYNONYM_NAME", owner);

				#endregion
				#region UserGridView
				case "User":
					return @"select u.USERNAME, u.CREATED
 from sys.user_users u ORDER BY u.USERNAME";
				#endregion
				#region UserRp
				case "User Role Privileges":
					return @"SELECT sys.user_ROLE_PRIVS.USERNAME AS GRANTEE, GRANTED_ROLE, ADMIN_OPTION, DEFAULT_ROLE FROM sys.user_ROLE_PRIVS JOIN sys.user_USERS ON sys.user_ROLE_PRIVS.USERNAME = sys.user_USERS.USERNAME ORDER BY 1";

				#endregion
				#region UserSp
				case "Users System Privileges":
					return @"SELECT P.USERNAME, p.PRIVILEGE, p.ADMIN_OPTION
  FROM sys.user_SYS_PRIVS p
  INNER JOIN sys.user_USERS u ON u.USERNAME = p.USERNAME
  ORDER BY p.USERNAME";

				#endregion
				#region UserObjPriv
				case "User Object Permissions":
					return @"SELECT p.GRANTOR,
      p.grantee,
      p.privilege,
      '' AS column_name,
      p.table_name,
      o.object_type,
      p.grantable
  FROM sys.user_tab_privs p
  INNER JOIN sys.user_users u ON u.USERNAME = p.GRANTEE
  INNER JOIN sys.user_objects o ON o.OBJECT_NAME = p.table_name
  WHERE o.object_type IN ('TABLE', 'VIEW', 'PACKAGE', 'FUNCTION', 'PROCEDURE', 'SEQUENCE', 'TYPE', 'SYNONYM', 'MATERIALIZED VIEW', 'JAVA SOURCE')
UNION ALL
SELECT p.GRANTOR,
      p.grantee,
      p.privilege,
      p.column_name,
      p.table_name,
      'column' as object_type,
      p.grantable 
  FROM sys.user_col_privs p
  INNER JOIN sys.user_users u ON u.USERNAME = p.GRANTEE
ORDER BY GRANTOR, grantee, privilege, table_name, column_name";

				#endregion
				#region KeyDependencies
				case "Dependencies":
					return string.Format(OracleDependencyQueries.AllDependenciesQuery, owner);


				#endregion
				#region ClusteredAttributes
				case "AttributeClustered":
					return string.Format(@"SELECT t.owner, t.table_name, t.clustering_type, t.on_load, t.on_datamovement, t.with_zonemap FROM sys.all_CLUSTERING_TABLES t
WHERE t.owner = '{0}' ORDER BY t.table_name", owner);

				#endregion
				#region ClusteredOrdersAttributes
				case "AttributeClusteredOrders":
					return string.Format(@"SELECT t.owner, t.table_name, t.detail_owner, t.detail_name, t.detail_column, t.groupid, t.position FROM sys.all_CLUSTERING_KEYS t
WHERE t.owner = '{0}' ORDER BY t.table_name, t.groupid, t.position", owner);

				#endregion
				#region ClusteredJoinsAttributes
				case "AttributeClusteredJoins":
					return string.Format(@"SELECT d.owner, d.table_name, d.dimension_owner, d.dimension_name, j.tab1_owner, j.tab1_name, j.tab1_column, j.tab2_owner, j.tab2_name, j.tab2_column
FROM sys.all_CLUSTERING_DIMENSIONS d JOIN sys.all_CLUSTERING_JOINS j ON (d.owner = j.owner AND d.table_name = j.table_name AND d.dimension_owner = j.tab2_owner AND d.dimension_name = j.tab2_name)
WHERE d.owner = '{0}' ORDER BY d.table_name", owner);

				#endregion
				#region KeyTableNestedItemList
				case "NestedTables":
					return string.Format(@"SELECT
      nt.TABLE_NAME,
      nt.PARENT_TABLE_NAME
    FROM sys.all_NESTED_TABLES nt
    START WITH nt.OWNER = '{0}'
    CONNECT BY nt.PARENT_TABLE_NAME = PRIOR nt.TABLE_NAME AND nt.OWNER = PRIOR nt.OWNER
    ORDER BY nt.PARENT_TABLE_NAME", owner);

				#endregion
				#region KeyNestedTableColumns
				case "Nested Table Columns":
					return string.Format(@"SELECT
      nt.PARENT_TABLE_NAME,
      nt.PARENT_TABLE_COLUMN,
      nt.TABLE_NAME,
      nt.STORAGE_SPEC,
      nt.RETURN_TYPE
    FROM (
      SELECT
        nt.PARENT_TABLE_NAME,
        nt.PARENT_TABLE_COLUMN,
        nt.TABLE_NAME,
        nt.STORAGE_SPEC,
        nt.RETURN_TYPE,
        nt.OWNER
      FROM sys.all_NESTED_TABLES nt
      START WITH nt.OWNER = '{0}'
      CONNECT BY nt.PARENT_TABLE_NAME = PRIOR nt.TABLE_NAME AND nt.OWNER = PRIOR nt.OWNER
    ) nt
    INNER JOIN sys.all_tab_cols cols ON nt.OWNER = cols.OWNER AND nt.PARENT_TABLE_NAME = cols.table_name AND nt.PARENT_TABLE_COLUMN = cols.column_name
    ORDER BY
      cols.table_name,
      cols.column_id,
      cols.column_name", owner);

				#endregion
				#region TemporalValidityPeriodView
				case "Temporal Validity Period of Table":
					return string.Format(@"SELECT c.table_name, p.periodname, p.periodstart, p.periodend
FROM sys.all_objects o, sys.all_tab_cols c, sys.ku$_fba_period_view p
WHERE o.owner = '{0}'
AND o.object_name = c.table_name
AND o.object_id = p.obj_num
AND c.column_name = p.periodname
ORDER BY c.table_name", owner);
				#endregion
				default:
					return string.Empty;
			}
		}
	}
}
