/*
 * Holds, as constants, the Oracle SQL that lists sessions, shows one session's statements,
 * statement text pieces and statistics, and kills, disconnects or traces a session. Each query has
 * a single-instance form over V$ views and a RAC form over GV$ views that adds INST_ID filters or
 * joins GV$INSTANCE for INSTANCE_NAME. The strings carry composite-format placeholders; in the
 * statement and statistics queries {0} is the SID and {1} the instance id.
 */
namespace Devart.SytaTor.SessionManager.Oracle
{
  public static class OracleMetaDataSql
	{
    /// <summary>
    /// Only sessions with a USERNAME are listed, and RTRIM strips trailing spaces from MACHINE.
    /// </summary>
    public const string Sessions =
@"SELECT USERNAME, SID, SERIAL#, STATUS, OSUSER, RTRIM(MACHINE, ' ') AS MACHINE, PROGRAM, SCHEMANAME, SQL_ADDRESS, SQL_HASH_VALUE, LOGON_TIME
FROM V$SESSION
WHERE USERNAME IS NOT NULL";

    /// <summary>
    /// Joining on INST_ID gives each session row its instance's INST_ID and INSTANCE_NAME.
    /// </summary>
    public const string SessionsRac =
@"SELECT i.INST_ID, i.INSTANCE_NAME, s.USERNAME, s.SID, s.SERIAL#, s.STATUS, s.OSUSER, RTRIM(s.MACHINE, ' ') AS MACHINE, s.PROGRAM, s.SCHEMANAME, s.SQL_ADDRESS, s.SQL_HASH_VALUE, s.LOGON_TIME
FROM GV$SESSION s, GV$INSTANCE i
WHERE i.INST_ID = s.INST_ID AND s.USERNAME IS NOT NULL";

    public const string SessionsFull =
@"SELECT * FROM V$SESSION";

    /// <summary>
    /// Unlike SessionsFull, rows come from every instance, each prefixed with INSTANCE_NAME.
    /// </summary>
    public const string SessionsRacFull =
@"SELECT i.INSTANCE_NAME, s.* FROM GV$SESSION s, GV$INSTANCE i WHERE i.INST_ID = s.INST_ID";

    /// <summary>
    /// Unions three sources for session {0}, skipping zero hash values: the current statement
    /// (STATEMENT_TYPE 0), the previous one (1) and the session's open cursors (2). The inner join
    /// keeps only V$SQL child 0 and drops statements whose text is no longer there; SQL_TEXT is cut
    /// to 60 characters. Open cursors are grouped by hash and cursor type, and DECODE sorts them
    /// 'OPEN PL/SQL' first, then 'OPEN', then any other type.
    /// </summary>
    public const string SessionSqlStatements11 =
@"SELECT s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE, CURSOR_TYPE)
) s
JOIN (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE, DECODE(s.CURSOR_TYPE, 'OPEN PL/SQL', 1, 'OPEN', 2, 3)";

    /// <summary>
    /// Same as SessionSqlStatements11 but limited to instance {1}, with the V$SQL join also matched
    /// on INST_ID so text from another instance with the same hash cannot attach.
    /// </summary>
    public const string SessionSqlStatementsRac11 =
@"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE, CURSOR_TYPE)
) s
JOIN (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID
JOIN GV$INSTANCE i
  ON i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE, DECODE(s.CURSOR_TYPE, 'OPEN PL/SQL', 1, 'OPEN', 2, 3)";

    /// <summary>
    /// Differs from SessionSqlStatements11 by reading no CURSOR_TYPE from V$OPEN_CURSOR: open
    /// cursors are grouped by hash only, get a NULL type and have no set order within their group.
    /// </summary>
    public const string SessionSqlStatements10 =
@"SELECT s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE)
) s
JOIN (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE";

    /// <summary>
    /// RAC form of SessionSqlStatements10, filtering all three sources to SID {0} on instance {1}.
    /// </summary>
    public const string SessionSqlStatementsRac10 =
@"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT, vsql.SQL_FULLTEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE)
) s
JOIN (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT, SQL_FULLTEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql
  ON vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID
JOIN GV$INSTANCE i
  ON i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE";

    /// <summary>
    /// Like SessionSqlStatements10 but written with comma joins and returning only the 60-character
    /// SQL_TEXT, without SQL_FULLTEXT.
    /// </summary>
    public const string SessionSqlStatements =
@"SELECT s.*, vsql.SQL_TEXT FROM (
  SELECT SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  SELECT PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM V$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0}
  UNION ALL
  (SELECT HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM V$OPEN_CURSOR WHERE SID = {0} GROUP BY HASH_VALUE)
) s, (SELECT HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT FROM V$SQL WHERE CHILD_NUMBER = 0) vsql
WHERE vsql.HASH_VALUE = s.HASH_VALUE
ORDER BY
  s.STATEMENT_TYPE";

    public const string SessionSqlStatementsRac =
@"SELECT i.INSTANCE_NAME, s.*, vsql.SQL_TEXT FROM (
  SELECT INST_ID, SQL_HASH_VALUE AS HASH_VALUE, 0 AS STATEMENT_TYPE, 'CURRENT QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE SQL_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  SELECT INST_ID, PREV_HASH_VALUE AS HASH_VALUE, 1 AS STATEMENT_TYPE, 'LAST QUERY' AS CURSOR_TYPE FROM GV$SESSION WHERE PREV_HASH_VALUE != 0 AND SID = {0} AND INST_ID = {1}
  UNION ALL
  (SELECT INST_ID, HASH_VALUE, 2 AS STATEMENT_TYPE, NULL AS CURSOR_TYPE FROM GV$OPEN_CURSOR WHERE SID = {0} AND INST_ID = {1} GROUP BY INST_ID, HASH_VALUE)
) s, (SELECT INST_ID, HASH_VALUE, SUBSTR(SQL_TEXT, 1, 60) AS SQL_TEXT FROM GV$SQL WHERE CHILD_NUMBER = 0) vsql, GV$INSTANCE i
WHERE vsql.HASH_VALUE = s.HASH_VALUE AND vsql.INST_ID = s.INST_ID AND i.INST_ID = s.INST_ID
ORDER BY
  s.STATEMENT_TYPE";

    /// <summary>
    /// {0} takes a list of hash values for the IN clause; ordering by HASH_VALUE then PIECE returns
    /// each statement's text pieces together and in sequence.
    /// </summary>
    public const string SessionSqlPieces =
@"SELECT
  HASH_VALUE, SQL_TEXT AS PIECE_SQL_TEXT
FROM V$SQLTEXT_WITH_NEWLINES
WHERE HASH_VALUE IN ({0})
ORDER BY HASH_VALUE, PIECE";

    public const string SessionSqlPiecesRac =
@"SELECT
  HASH_VALUE, SQL_TEXT AS PIECE_SQL_TEXT
FROM GV$SQLTEXT_WITH_NEWLINES
WHERE HASH_VALUE IN ({0}) AND INST_ID = {1}
ORDER BY HASH_VALUE, PIECE";

    /// <summary>
    /// Turns the CLASS bitmask into a name list: each set bit adds its label with a trailing ', ',
    /// and RTRIM drops the final comma and space. For CLASS 9 (bits 1 and 8) the chain yields
    /// 'User, Cache, ', trimmed to 'User, Cache'.
    /// </summary>
    public const string SessionStatistics =
@"SELECT
  RTRIM(
    CONCAT(DECODE(BITAND(names.CLASS, 1), 1, 'User, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 2), 2, 'Redo, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 4), 4, 'Enqueue, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 8), 8, 'Cache, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 16), 16, 'OS, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 32), 32, 'Real Application Clusters, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 64), 64, 'SQL, ', ''),
  DECODE(BITAND(names.CLASS, 128), 128, 'Debug, ', '')))))))), ', ') AS class_name,
  names.NAME AS stat_name,
  stats.VALUE
FROM V$SESSTAT stats, V$STATNAME names
WHERE stats.SID = {0} AND names.STATISTIC# = stats.STATISTIC#
ORDER BY stats.STATISTIC#";

    /// <summary>
    /// Names are matched on INST_ID as well as STATISTIC#, because GV$STATNAME has rows per
    /// instance and a value would otherwise repeat for each.
    /// </summary>
    public const string SessionStatisticsRac =
@"SELECT
  i.INSTANCE_NAME,
  RTRIM(
    CONCAT(DECODE(BITAND(names.CLASS, 1), 1, 'User, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 2), 2, 'Redo, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 4), 4, 'Enqueue, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 8), 8, 'Cache, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 16), 16, 'OS, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 32), 32, 'Real Application Clusters, ', ''),
    CONCAT(DECODE(BITAND(names.CLASS, 64), 64, 'SQL, ', ''),
  DECODE(BITAND(names.CLASS, 128), 128, 'Debug, ', '')))))))), ', ') AS class_name,
  names.NAME AS stat_name,
  stats.VALUE
FROM GV$SESSTAT stats, GV$STATNAME names, GV$INSTANCE i
WHERE stats.SID = {0} AND stats.INST_ID = {1} AND names.INST_ID = stats.INST_ID AND names.STATISTIC# = stats.STATISTIC# AND stats.INST_ID = i.INST_ID
ORDER BY stats.STATISTIC#";

    /// <summary>
    /// {0} and {1} fill the quoted 'sid, serial#' pair that ALTER SYSTEM KILL SESSION expects.
    /// </summary>
    public const string KillSession = "ALTER SYSTEM KILL SESSION '{0}, {1}'";

    /// <summary>
    /// The @{2} suffix names the instance that holds the session.
    /// </summary>
    public const string KillSessionRac = "ALTER SYSTEM KILL SESSION '{0}, {1}, @{2}'";

    /// <summary>
    /// POST_TRANSACTION lets the session finish its current transaction before it is disconnected.
    /// </summary>
    public const string DisconnectSession = "ALTER SYSTEM DISCONNECT SESSION '{0}, {1}' POST_TRANSACTION";

    /// <summary>
    /// The procedure takes the SID, the serial number and a boolean, so {2} must be an SQL TRUE or
    /// FALSE literal to turn tracing on or off.
    /// </summary>
    public const string SetSqlTraceSession = "BEGIN SYS.DBMS_SYSTEM.SET_SQL_TRACE_IN_SESSION({0}, {1}, {2}); END;";
	}
}
