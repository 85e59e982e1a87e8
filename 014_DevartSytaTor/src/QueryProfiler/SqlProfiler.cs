using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Devart.Data.Oracle;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// A provider's profiler: GetProfilerInfo profiles queryText through GetProfilerResults, which
  /// locks a connection of ConnectionSupport for the run and hands on a command on it and the
  /// query's statements. Tables are read with the provider's data table (GetNewTable).
  /// </summary>
  public abstract class SqlProfiler : IQueryProfiler
  {
    protected string queryText;
    private CancelableCommand _command;

    public IDataConnectionSupport ConnectionSupport { get; set; }

    public bool PlanOnly { get; set; }

    /// <summary>
    /// Set once Cancel was called; the profiling checks it between its steps.
    /// </summary>
    protected bool IsCancelling { get; private set; }

    public ProfilerHistoryElement Profile(string text)
    {
      queryText = text;
      IsCancelling = false;
      return GetProfilerInfo();
    }

    public void Cancel()
    {
      IsCancelling = true;
      _command?.Cancel();
    }

    protected abstract ProfilerHistoryElement GetProfilerInfo();

    protected abstract IDbDataTable GetNewTable(CancelableCommand command);

    /// <summary>
    /// A query without a statement can't be profiled (MessageException); a profile that gives no
    /// result was cancelled (OperationCanceledException).
    /// </summary>
    protected ProfilerHistoryElement GetProfilerResults(Func<CancelableCommand, IDbScript, ProfilerHistoryElement> profile)
    {
      IDbScript script = new SqlScript(queryText);
      if (script.Statements.Count == 0)
        throw new MessageException(ProviderSR.ProfilerNoStatement);
      IDbConnectionExtension connection = ConnectionSupport.LockConnection(new LockConnectionContext().SetDatabase(ConnectionSupport));
      try
      {
        using (IDbCommandExtension command = ConnectionSupport.CreateCommand(null))
        {
          command.Connection = connection;
          _command = new CancelableCommand(command);
          return profile(_command, script) ?? throw new OperationCanceledException();
        }
      }
      finally
      {
        _command = null;
        ConnectionSupport.UnlockConnection(connection);
      }
    }

    /// <summary>
    /// The rows of the query; names in the table are matched with or without regard to case.
    /// </summary>
    protected DataTable FillTable(CancelableCommand command, string sql, bool caseSensitive)
    {
      command.CommandText = sql;
      IDbDataTable table = GetNewTable(command);
      table.Open();
      DataTable dataTable = (DataTable) table;
      dataTable.CaseSensitive = caseSensitive;
      return dataTable;
    }

    /// <summary>
    /// The run's properties: a row of a name and a value each.
    /// </summary>
    protected DataTable GetPropertiesTable()
    {
      DataTable table = new DataTable("Properties");
      table.Columns.Add("Name", typeof (string));
      table.Columns.Add("Value", typeof (object));
      return table;
    }

    /// <summary>
    /// The change of each value (second column) of the rows after the run from the row of the same
    /// name (first column) before it; a row new after the run changed from 0. Rows that didn't
    /// change are left out when skipUnchanged.
    /// </summary>
    protected DataTable GetStatusChanges(DataTable before, DataTable after, bool skipUnchanged)
    {
      DataTable changes = new DataTable(ProfilerElementType.ServerOutput.ToString());
      changes.Columns.Add(after.Columns[0].ColumnName, typeof (string));
      changes.Columns.Add(after.Columns[1].ColumnName, typeof (decimal));
      Dictionary<string, decimal> values = new Dictionary<string, decimal>(before.CaseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
      foreach (DataRow row in before.Rows)
        values[Convert.ToString(row[0], CultureInfo.InvariantCulture)] = ToDecimal(row[1]);
      foreach (DataRow row in after.Rows)
      {
        string name = Convert.ToString(row[0], CultureInfo.InvariantCulture);
        values.TryGetValue(name, out decimal value);
        decimal change = ToDecimal(row[1]) - value;
        if (change != 0 || !skipUnchanged)
          changes.Rows.Add(name, change);
      }
      return changes;
    }

    private static decimal ToDecimal(object value) => Convert.IsDBNull(value) ? 0 : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
  }
}
