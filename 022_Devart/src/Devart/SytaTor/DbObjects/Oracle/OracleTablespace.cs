using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A tablespace (DBA_TABLESPACES) and its status: ONLINE, OFFLINE or READ ONLY; its DDL sets the
  /// status.
  /// </summary>
  public class OracleTablespace : DbObject
  {
    public OracleTablespace(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    public override string ObjectType => "Tablespace";

    public string Status { get; set; }

    public override DbObject Clone()
    {
      return CopyStateTo(new OracleTablespace(Container, Name, ConnectionSupport, ServerInformation) { Status = Status });
    }

    /// <summary>
    /// A tablespace is made by its data files, which are not read: its status is set.
    /// </summary>
    public override IList<string> GetCreateStatements()
    {
      return GetAlterStatements(null);
    }

    /// <summary>
    /// ALTER TABLESPACE to the status (from READ ONLY back to READ WRITE when it goes online);
    /// nothing when original has it already.
    /// </summary>
    public override IList<string> GetAlterStatements(IDbObject original)
    {
      var before = original as OracleTablespace;
      var statements = new List<string>();
      if (string.IsNullOrEmpty(Status) || (before != null && before.Status == Status))
      {
        return statements;
      }
      string name = OracleDbObjectUtils.Quote(Container, Name);
      statements.Add("ALTER TABLESPACE " + name + " " + (Status == "ONLINE" && before?.Status == "READ ONLY" ? "READ WRITE" : Status));
      return statements;
    }

    public override string GetDropStatement()
    {
      return "DROP TABLESPACE " + OracleDbObjectUtils.Quote(Container, Name);
    }

    protected override void LoadInternal()
    {
      Status = QueryHelper.ExecuteScalar(ConnectionSupport, "SELECT STATUS FROM sys.dba_tablespaces WHERE TABLESPACE_NAME = :name", null, ("name", Name)) as string;
    }
  }
}
