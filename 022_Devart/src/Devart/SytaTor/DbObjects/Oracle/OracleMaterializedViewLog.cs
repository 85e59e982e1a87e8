/*
 * Models a materialized view log keyed by its master table, which the constructor also uses as the
 * object's name. Loading fills the log table and the WITH options from the one ALL_MVIEW_LOGS row
 * for that owner and master. The statements rebuild CREATE and DROP ... ON the master. Nothing
 * changes an existing log in place: alter gives the CREATE only when there is no original.
 */
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A materialized view log (ALL_MVIEW_LOGS) of its master table, named as its log table.
  /// </summary>
  public class OracleMaterializedViewLog : DbObject
  {
    public OracleMaterializedViewLog(IIocContainer container, string owner, string master, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, master, connectionSupport, serverInformation)
    {
      Owner = owner;
      Master = master;
    }

    public override string ObjectType => "MaterializedViewLog";

    public override string FullName => Owner + "." + Name;

    /// <summary>
    /// The table it logs the changes of.
    /// </summary>
    public string Master { get; }

    /// <summary>
    /// The table the log is kept in (MLOG$_master).
    /// </summary>
    public string LogTable { get; set; }

    /// <summary>
    /// When true, the log records primary key values; together with RowIds, ObjectId and Sequence
    /// it makes up the WITH list.
    /// </summary>
    public bool PrimaryKey { get; set; }

    public bool RowIds { get; set; }

    public bool ObjectId { get; set; }

    public bool Sequence { get; set; }

    /// <summary>
    /// Adds INCLUDING NEW VALUES after the WITH list, independent of it.
    /// </summary>
    public bool NewValues { get; set; }

    public override DbObject Clone()
    {
      return CopyStateTo((OracleMaterializedViewLog)MemberwiseClone());
    }

    public override IList<string> GetCreateStatements()
    {
      return GetCreateStatements(null);
    }

    public override IList<string> GetCreateStatements(IOptionGroup options)
    {
      // Options are joined in a fixed order. For example, PrimaryKey and Sequence set gives "...
      // WITH PRIMARY KEY, SEQUENCE"; with none set, the WITH clause is left out entirely.
      var with = new List<string>();
      if (PrimaryKey)
      {
        with.Add("PRIMARY KEY");
      }
      if (RowIds)
      {
        with.Add("ROWID");
      }
      if (ObjectId)
      {
        with.Add("OBJECT ID");
      }
      if (Sequence)
      {
        with.Add("SEQUENCE");
      }
      return new List<string>
      {
        "CREATE MATERIALIZED VIEW LOG ON " + new OracleDdlOptions(options, Container).Name(Owner, Master)
          + (with.Count == 0 ? string.Empty : " WITH " + string.Join(", ", with)) + (NewValues ? " INCLUDING NEW VALUES" : string.Empty)
      };
    }

    public override IList<string> GetAlterStatements(IDbObject original)
    {
      // When an original is given the result is empty, so option changes to an existing log
      // produce no statement.
      return original == null ? GetCreateStatements() : new List<string>();
    }

    public override string GetDropStatement()
    {
      return GetDropStatements(null)[0];
    }

    public override IList<string> GetDropStatements(IOptionGroup options)
    {
      return new List<string> { "DROP MATERIALIZED VIEW LOG ON " + new OracleDdlOptions(options, Container).Name(Owner, Master) };
    }

    protected override void LoadInternal()
    {
      QueryHelper.ExecuteReader(ConnectionSupport, "SELECT LOG_TABLE, ROWIDS, PRIMARY_KEY, OBJECT_ID, SEQUENCE, INCLUDE_NEW_VALUES FROM ALL_MVIEW_LOGS"
        + " WHERE LOG_OWNER = :owner AND MASTER = :master", reader =>
      {
        // If no row matches, the properties keep their defaults: false flags and a null LogTable.
        if (reader.Read())
        {
          LogTable = OracleDbObjectUtils.GetString(reader, "LOG_TABLE");
          // The catalog flags are text. Only an exact "YES" counts as set, so any other value or a
          // null reads as false.
          RowIds = OracleDbObjectUtils.GetString(reader, "ROWIDS") == "YES";
          PrimaryKey = OracleDbObjectUtils.GetString(reader, "PRIMARY_KEY") == "YES";
          ObjectId = OracleDbObjectUtils.GetString(reader, "OBJECT_ID") == "YES";
          Sequence = OracleDbObjectUtils.GetString(reader, "SEQUENCE") == "YES";
          NewValues = OracleDbObjectUtils.GetString(reader, "INCLUDE_NEW_VALUES") == "YES";
        }
      }, null, ("owner", Owner), ("master", Master));
    }
  }
}
