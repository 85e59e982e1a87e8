using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// One search of a provider: the pattern, mode, types and schemas (Databases), and for a data
  /// search the tables and views to read (FindObjects: "Table"/"View" → "SCHEMA.NAME"). Its
  /// commands run on connections locked for it, given back when it ends.
  /// </summary>
  public class ObjectSearchOperation : AsyncUIOperation
  {
    private readonly List<IDbConnectionExtension> connections = new List<IDbConnectionExtension>();

    public ObjectSearchOperation(IDbObjectFindProvider provider)
    {
      Provider = provider;
    }

    public IDbObjectFindProvider Provider { get; }

    public ObjectSearchMode SearchMode { get; set; }

    public string Pattern { get; set; }

    public List<string> Types { get; set; } = new List<string>();

    public IList<string> Databases { get; set; } = new List<string>();

    public Dictionary<string, HashSet<string>> FindObjects { get; set; }

    public IList<DbObjectInfo> Results { get; private set; } = new List<DbObjectInfo>();

    /// <summary>
    /// A command on a connection set to the database (schema), or to the connection's own.
    /// </summary>
    public IDbCommand GetCommand(string database)
    {
      IDataConnectionSupport connectionSupport = Provider.ConnectionSupport;
      var context = ServiceManager.GetContainer(connectionSupport.Provider).Resolve<LockConnectionContext>();
      IDbConnectionExtension connection = connectionSupport.LockConnection(database == null ? context.SetDatabase(connectionSupport) : context.SetDatabase(database));
      connections.Add(connection);
      IDbCommand command = connectionSupport.CreateCommand(null);
      command.Connection = connection;
      return command;
    }

    /// <summary>
    /// Shows which object is looked at (or was found) in the status text.
    /// </summary>
    public void StatusBarText(string schema, string name, bool found)
    {
      StatusText = string.Format(found ? CommonServicesSR.SqlSearchFound : CommonServicesSR.SqlSearchLooking, schema, name);
    }

    protected override void DoWork()
    {
      try
      {
        Results = Provider.Search(this);
      }
      finally
      {
        connections.ForEach(Provider.ConnectionSupport.UnlockConnection);
        connections.Clear();
      }
    }
  }
}
