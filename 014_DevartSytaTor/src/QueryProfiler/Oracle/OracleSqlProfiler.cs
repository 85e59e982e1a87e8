using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Devart.Data.Oracle;
using Devart.SytaTor.Data;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;
using Devart.Shell.Data;

namespace Devart.SytaTor.QueryProfiler.Oracle
{
  /// <summary>
  /// Profiles one Oracle statement: explain plan, then unless PlanOnly, timed execution with a
  /// before/after snapshot of session statistics.
  /// </summary>
  internal class OracleSqlProfiler : SqlProfiler
  {
    /// <summary>
    /// Reads the current values of a fixed list of v$mystat counters; deltas are computed later
    /// against a second snapshot.
    /// </summary>
    private DataTable GetSessionStatistics(CancelableCommand e)
    {
      try
      {
        return FillTable(e, "SELECT NAME VARIABLE_NAME, VALUE FROM v$mystat s, v$statname sn\r\nWHERE s.\"STATISTIC#\" = sn.\"STATISTIC#\"\r\n  AND NAME in (\r\n    'cluster key scan block gets',\r\n    'cluster key scans',\r\n    'cold recycle reads',\r\n    'consistent changes',\r\n    'consistent gets',\r\n    'CPU used by this session',\r\n    'cursor authentications',\r\n    'enqueue conversions',\r\n    'enqueue releases',\r\n    'enqueue requests',\r\n    'execute count',\r\n    'index fast full scans (direct read)',\r\n    'index fast full scans (full)',\r\n    'index fast full scans (rowid ranges)',\r\n    'lob reads',\r\n    'lob writes unaligned',\r\n    'lob writes',\r\n    'opened cursors cumulative',\r\n    'OS Chars read and written',\r\n    'parse count (hard)',\r\n    'parse count (total)',\r\n    'parse time cpu',\r\n    'parse time elapsed',\r\n    'physical read bytes',\r\n    'physical reads',\r\n    'physical write bytes',\r\n    'session logical reads',\r\n    'sorts (disk)',\r\n    'sorts (memory)',\r\n    'sorts (rows)',\r\n    'table fetch by rowid',\r\n    'table fetch continued row',\r\n    'table scan blocks gotten',\r\n    'table scan rows gotten',\r\n    'table scans (long tables)',\r\n    'table scans (short tables)')\r\nORDER BY CLASS, NAME", false);
      }
      catch (Exception)
      {
        DataTable table = (DataTable) GetNewTable(e);
        table.ExtendedProperties.Add((object) "Error", (object) OracleQueryProfilerSR.NoPermissionForStatistics);
        return table;
      }
    }

    /// <summary>
    /// Only the first statement of the script is explained. Returns null whenever cancellation is
    /// noticed between steps.
    /// </summary>
    private ProfilerHistoryElement ProfileStatement(CancelableCommand e, IDbScript f)
    {
      List<ProfilerElement> profilerElementList = new List<ProfilerElement>()
      {
        new ProfilerElement(ProfilerElementType.QueryPlan, (object) GetExecutionPlan(e, (ISqlStatement) f.Statements[0]))
      };
      DataTable propertiesTable = GetPropertiesTable();
      double num = 0.0;
      // In plan-only mode the statistics and timing rows are skipped and the total time stays 0.
      if (!PlanOnly)
      {
        DataTable dataTable = GetSessionStatistics(e);
        if (IsCancelling)
          return (ProfilerHistoryElement) null;
        double ExecutionTime;
        double FetchTime;
        DataTable statisticsTable = ExecuteQuery(e, out ExecutionTime, out FetchTime);
        if (IsCancelling)
          return (ProfilerHistoryElement) null;
        // ExecuteQuery returns null when the table-opened handler never ran, so the second
        // snapshot is taken here instead.
        if (statisticsTable == null)
          statisticsTable = GetSessionStatistics(e);
        profilerElementList.Add(new ProfilerElement(ProfilerElementType.ServerOutput, (object) GetStatisticsChanges(dataTable, statisticsTable)));
        if (IsCancelling)
          return (ProfilerHistoryElement) null;
        // Total is the sum of both phases, e.g. 0.120000 execute plus 0.030000 fetch gives
        // 0.150000 seconds.
        num = FetchTime + ExecutionTime;
        propertiesTable.Rows.Add(new object[2]{((object) ProviderSR.ExecutionTime), ((object) ExecutionTime.ToString("f6", (IFormatProvider) CultureInfo.InvariantCulture))});
        propertiesTable.Rows.Add(new object[2]{((object) ProviderSR.FetchTime), ((object) FetchTime.ToString("f6", (IFormatProvider) CultureInfo.InvariantCulture))});
        propertiesTable.Rows.Add(new object[2]{((object) ProviderSR.TotalExecutionTime), ((object) num.ToString("f6", (IFormatProvider) CultureInfo.InvariantCulture))});
      }
      return new ProfilerHistoryElement(queryText, DateTime.Now, (float) num, (object) propertiesTable, (IEnumerable<IQueryProfilerElement>) profilerElementList);
    }

    protected override ProfilerHistoryElement GetProfilerInfo()
    {
      ProfilerHistoryElement profilerHistoryElement = GetProfilerResults((Func<CancelableCommand, IDbScript, ProfilerHistoryElement>) ((e, f) => ProfileStatement(e, f)));
      profilerHistoryElement.ServerVersionNumber = ConnectionSupport.ServerInformation.ServerVersionNumber;
      return profilerHistoryElement;
    }

    protected override IDbDataTable GetNewTable(CancelableCommand e) => (IDbDataTable) new OracleDataTable((OracleCommand) e.OriginalCommand);

    /// <summary>
    /// If either snapshot carries the "Error" tag, the first (error) table is returned unchanged so
    /// the message reaches the display.
    /// </summary>
    private DataTable GetStatisticsChanges(DataTable e, DataTable f)
    {
      if (!e.ExtendedProperties.ContainsKey((object) "Error") && !f.ExtendedProperties.ContainsKey((object) "Error"))
        return GetStatusChanges(e, f, false);
      return e;
    }

    private IError AddError(
      IAsyncSqlOperation e,
      ErrorCategory f,
      string g,
      string h,
      TextSpan i)
    {
      return e.ErrorProvider?.AddError(f, g, h, (object) i);
    }

    private DataTable CreatePlanTable(List<OqPlanItem> e)
    {
      DataTable dataTable = new DataTable()
      {
        TableName = ProfilerElementType.QueryPlan.ToString()
      };
      dataTable.Columns.Add("Name");
      dataTable.Columns.Add("ObjectOwner");
      dataTable.Columns.Add("ObjectName");
      dataTable.Columns.Add("OptimizerMode");
      dataTable.Columns.Add("Options");
      dataTable.Columns.Add("Step");
      dataTable.Columns.Add("KeyField");
      dataTable.Columns.Add("ParentField");
      dataTable.Columns.Add("Cost");
      dataTable.Columns.Add("Bytes");
      dataTable.Columns.Add("Rows");
      dataTable.Columns.Add("PartitionStart");
      dataTable.Columns.Add("PartitionStop");
      dataTable.Columns.Add("Description").ColumnMapping = MappingType.Hidden;
      dataTable.Columns.Add("ImageIndex", typeof (int)).ColumnMapping = MappingType.Hidden;
      dataTable.Columns.Add("Disabled", typeof (bool)).ColumnMapping = MappingType.Hidden;
      // The sixteen values must follow the column order declared above.
      foreach (OqPlanItem row in e)
        dataTable.Rows.Add(new object[16]{(object) row.Name, (object) row.ObjectOwner, (object) row.ObjectName, (object) row.OptimizerMode, (object) row.Options, (object) row.Step, (object) row.GetId(), (object) row.GetParentId(), (object) row.Cost, (object) row.Bytes, (object) row.Rows, (object) row.PartitionStart, (object) row.PartitionStop, (object) row.Description, (object) row.ImageIndex, (object) row.IsInactive()});
      return dataTable;
    }

    /// <summary>
    /// Post-order walk: children, whose parent field equals this row's key, are numbered before the
    /// row itself, so the root gets the highest number. The counter is shared through ref.
    /// </summary>
    private void NumberPlanSteps(IList<OqPlanItem> e, OqPlanItem f, ref int g)
    {
      int count = e.Count;
      for (int index = 0; index < count; ++index)
      {
        OqPlanItem row = e[index];
        if (row.GetParentId() == f.GetId())
          NumberPlanSteps(e, row, ref g);
      }
      ++g;
      f.SetStep(g, count);
    }

    private DataTable GetExecutionPlan(CancelableCommand e, ISqlStatement f)
    {
      try
      {
        List<OqPlanItem> e1 = ExplainPlan(e, f);
        // Cancellation is reported as an exception so no partial plan is shown.
        return !IsCancelling ? CreatePlanTable(e1) : throw new OperationCanceledException();
      }
      catch (OracleException)
      {
        throw;
      }
    }

    private bool TryGetOtherXmlOrdinal(IDataReader e, out int f)
    {
      if (e.HasColumn("OTHER_XML"))
      {
        f = e.GetOrdinal("OTHER_XML");
        return true;
      }
      f = -1;
      return false;
    }

    /// <summary>
    /// Runs EXPLAIN PLAN under a unique statement id, reads the rows back as a tree from ID 0, then
    /// always deletes them.
    /// </summary>
    private List<OqPlanItem> ExplainPlan(CancelableCommand e, ISqlStatement f)
    {
      List<OqPlanItem> e1 = new List<OqPlanItem>();
      string str = CreateStatementId();
      try
      {
        e.CommandText = "EXPLAIN PLAN SET STATEMENT_ID = '" + str + "' FOR " + f.Text;
        e.ExecuteNonQuery();
        e.CommandText = "SELECT * FROM PLAN_TABLE CONNECT BY PRIOR ID = PARENT_ID AND PRIOR STATEMENT_ID = STATEMENT_ID START WITH ID = 0 AND STATEMENT_ID = '" + str + "' ORDER BY ID";
        using (IDataReader e2 = e.ExecuteReader())
        {
          int f1;
          if (TryGetOtherXmlOrdinal(e2, out f1))
          {
            IList<OqPlanNode> planNodes = (IList<OqPlanNode>) null;
            // OTHER_XML is read only from the first row that gets parsed; the tree starts at ID 0,
            // so that is the root row.
            while (e2.Read())
            {
              e1.Add(new OqPlanItem(e2));
              if (planNodes == null)
                planNodes = ParseOtherXml(e2.GetValue(f1));
            }
            if (planNodes != null)
            {
              for (int index = 0; index < planNodes.Count; ++index)
              {
                OqPlanNode planNode = planNodes[index];
                // Each parsed node is matched to the plan row with the same key; unmatched nodes
                // are ignored.
                OqPlanItem row = e1.Where<OqPlanItem>(pi => pi.GetId() == (decimal) planNode.Id).FirstOrDefault<OqPlanItem>();
                if (row != null)
                  row.SetIsInactive(planNode.IsInactive);
              }
            }
          }
          // Reached only when the OTHER_XML column is absent, since the loop above has already
          // drained the reader.
          while (e2.Read())
            e1.Add(new OqPlanItem(e2));
          int g = 0;
          // Assumes at least one plan row; an empty result makes e1[0] throw.
          NumberPlanSteps((IList<OqPlanItem>) e1, e1[0], ref g);
        }
      }
      finally
      {
        // Cleanup errors are swallowed so they cannot hide an exception from the body or replace
        // the plan result.
        try
        {
          e.CommandText = "DELETE FROM PLAN_TABLE WHERE STATEMENT_ID = '" + str + "'";
          e.ExecuteNonQuery();
        }
        catch
        {
        }
      }
      return e1;
    }

    /// <summary>
    /// Returns null for DBNull, for non-string values and for text that is not well-formed XML.
    /// </summary>
    private IList<OqPlanNode> ParseOtherXml(object e)
    {
      if (Convert.IsDBNull(e))
        return (IList<OqPlanNode>) null;
      if (e is string s)
      {
        XmlDocument xmlDocument = new XmlDocument();
        try
        {
          xmlDocument.LoadXml(s);
        }
        catch
        {
          return (IList<OqPlanNode>) null;
        }
        return OqPlanNode.Load(xmlDocument);
      }
      return (IList<OqPlanNode>) null;
    }

    private static string CreateStatementId()
    {
      // 15 of the 16 GUID bytes become 30 hex characters, matching the builder capacity.
      byte[] byteArray = Guid.NewGuid().ToByteArray();
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(30);
      for (int index = 0; index < byteArray.Length - 1; ++index)
        stringBuilder.Append(string.Format("{0:X2}", (object) byteArray[index]));
      return stringBuilder.ToString();
    }

    private DataTable ExecuteQuery(CancelableCommand e, out double f, out double g)
    {
      DataTable unwrappedTable = null;
      double totalExecutionTime = 0.0;
      double fetchTime = 0.0;
      using (ISqlExecutor sqlExecutor = ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<ISqlExecutor>())
      {
        sqlExecutor.ConnectionSupport = ConnectionSupport;
        sqlExecutor.ExternalConnection = e.Connection;
        sqlExecutor.ParameterCheck = true;
        sqlExecutor.Sql = queryText;
        // Runs when a result table opens; the profiler takes over fetching so it can cap the row
        // count.
        sqlExecutor.AfterDataTableOpened += (EventHandler<DataTableOpenedEventArgs>) ((sender, args) =>
        {
          if (!args.Table.IsFetchFinished)
          {
            IDataReader dataReader = args.Table.GetInfo().DataReader;
            args.FetchingHandled = true;
            args.Table.RowFetched += (EventHandler) ((locSender, locArgs) =>
            {
              // After 10000 rows a warning is added, the reader is drained without storing rows,
              // fetching is cancelled and the statistics snapshot is taken at once.
              if (args.Table.Rows.Count < 10000)
                return;
              AddError(sqlExecutor, ErrorCategory.Warning, string.Format((IFormatProvider) CultureInfo.CurrentCulture, ProviderSR.ProfilerResultLimited, (object) 10000), ((IAsyncSqlOperation) sqlExecutor).Moniker, new TextSpan());
              do
                ;
              while (dataReader.Read());
              args.Table.CancelFetch();
              unwrappedTable = GetSessionStatistics(e);
            });
            args.Table.Fill();
          }
          // Client timing is read after fetching, so fetch time covers the whole fetch including
          // any drained rows.
          ISqlExecutionTiming executionTiming = sqlExecutor.ExecutionTiming;
          executionTiming.FinishTiming(TimingMode.Client);
          totalExecutionTime = executionTiming.ExecuteTime;
          fetchTime = executionTiming.FetchTime;
          // Keeps the snapshot already taken at the cap.
          if (unwrappedTable != null)
            return;
          unwrappedTable = GetSessionStatistics(e);
        });
        ((IAsyncOperation) sqlExecutor).Start(true);
        f = totalExecutionTime;
        g = fetchTime;
        return unwrappedTable;
      }
    }
  }
}
