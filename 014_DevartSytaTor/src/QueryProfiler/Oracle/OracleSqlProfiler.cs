/*
 * Profiles an Oracle query by combining an execution plan with before-and-after snapshots of the
 * current session's statistics. GetProfilerInfo passes ProfileStatement to the base
 * GetProfilerResults. ProfileStatement always builds the plan. Unless PlanOnly is set, it
 * snapshots the statistics, runs the query through an ISqlExecutor on the command's connection,
 * snapshots again, and records the difference along with the execution and fetch times. Plan rows
 * go into PLAN_TABLE under a generated statement id and are deleted afterwards, and a cancellation
 * seen between steps yields null.
 */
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
  internal class OracleSqlProfiler : SqlProfiler
  {
    /// <summary>
    /// Reads the listed v$mystat counters for the command's session.
    /// </summary>
    private DataTable GetSessionStatistics(CancelableCommand command)
    {
      try
      {
        return FillTable(command, "SELECT NAME VARIABLE_NAME, VALUE FROM v$mystat s, v$statname sn\r\nWHERE s.\"STATISTIC#\" = sn.\"STATISTIC#\"\r\n  AND NAME in (\r\n    'cluster key scan block gets',\r\n    'cluster key scans',\r\n    'cold recycle reads',\r\n    'consistent changes',\r\n    'consistent gets',\r\n    'CPU used by this session',\r\n    'cursor authentications',\r\n    'enqueue conversions',\r\n    'enqueue releases',\r\n    'enqueue requests',\r\n    'execute count',\r\n    'index fast full scans (direct read)',\r\n    'index fast full scans (full)',\r\n    'index fast full scans (rowid ranges)',\r\n    'lob reads',\r\n    'lob writes unaligned',\r\n    'lob writes',\r\n    'opened cursors cumulative',\r\n    'OS Chars read and written',\r\n    'parse count (hard)',\r\n    'parse count (total)',\r\n    'parse time cpu',\r\n    'parse time elapsed',\r\n    'physical read bytes',\r\n    'physical reads',\r\n    'physical write bytes',\r\n    'session logical reads',\r\n    'sorts (disk)',\r\n    'sorts (memory)',\r\n    'sorts (rows)',\r\n    'table fetch by rowid',\r\n    'table fetch continued row',\r\n    'table scan blocks gotten',\r\n    'table scan rows gotten',\r\n    'table scans (long tables)',\r\n    'table scans (short tables)')\r\nORDER BY CLASS, NAME", false);
      }
      catch (Exception)
      {
        // On any failure, returns an empty table tagged with an "Error" property instead of
        // throwing; GetStatisticsChanges checks that tag.
        DataTable table = (DataTable) GetNewTable(command);
        table.ExtendedProperties.Add("Error", OracleQueryProfilerSR.NoPermissionForStatistics);
        return table;
      }
    }

    /// <summary>
    /// The plan is built from script.Statements[0] only, while the execution runs queryText. A
    /// cancellation at any checkpoint returns null instead of a partial element.
    /// </summary>
    private ProfilerHistoryElement ProfileStatement(CancelableCommand command, IDbScript script)
    {
      List<ProfilerElement> profilerElementList = new List<ProfilerElement>()
      {
        new ProfilerElement(ProfilerElementType.QueryPlan, GetExecutionPlan(command, script.Statements[0]))
      };
      DataTable propertiesTable = GetPropertiesTable();
      double totalTime = 0.0;
      if (!PlanOnly)
      {
        // This is the "before" snapshot; the diff against the later snapshot gives the counter
        // changes caused by the query.
        DataTable dataTable = GetSessionStatistics(command);
        if (IsCancelling)
          return null;
        double ExecutionTime;
        double FetchTime;
        DataTable statisticsTable = ExecuteQuery(command, out ExecutionTime, out FetchTime);
        if (IsCancelling)
          return null;
        // ExecuteQuery returns the "after" snapshot only when its callback took one; otherwise the
        // snapshot is taken here, after execution.
        if (statisticsTable == null)
          statisticsTable = GetSessionStatistics(command);
        profilerElementList.Add(new ProfilerElement(ProfilerElementType.ServerOutput, GetStatisticsChanges(dataTable, statisticsTable)));
        if (IsCancelling)
          return null;
        totalTime = FetchTime + ExecutionTime;
        // Values are written with six decimals in the invariant culture, so 0.0123456 seconds is
        // stored as "0.012346" in any locale.
        propertiesTable.Rows.Add(new object[2]{ProviderSR.ExecutionTime, ExecutionTime.ToString("f6", CultureInfo.InvariantCulture)});
        propertiesTable.Rows.Add(new object[2]{ProviderSR.FetchTime, FetchTime.ToString("f6", CultureInfo.InvariantCulture)});
        // The total is fetch plus execution, for example 0.25 + 0.5 gives "0.750000". With
        // PlanOnly set, the total stays 0 and no timing rows are added.
        propertiesTable.Rows.Add(new object[2]{ProviderSR.TotalExecutionTime, totalTime.ToString("f6", CultureInfo.InvariantCulture)});
      }
      return new ProfilerHistoryElement(queryText, DateTime.Now, (float) totalTime, propertiesTable, profilerElementList);
    }

    protected override ProfilerHistoryElement GetProfilerInfo()
    {
      ProfilerHistoryElement profilerHistoryElement = GetProfilerResults((command, script) => ProfileStatement(command, script));
      profilerHistoryElement.ServerVersionNumber = ConnectionSupport.ServerInformation.ServerVersionNumber;
      return profilerHistoryElement;
    }

    protected override IDbDataTable GetNewTable(CancelableCommand command) => new OracleDataTable((OracleCommand) command.OriginalCommand);

    /// <summary>
    /// If either snapshot carries the "Error" tag, no diff is attempted and the before table is
    /// returned unchanged.
    /// </summary>
    private DataTable GetStatisticsChanges(DataTable before, DataTable after)
    {
      if (!before.ExtendedProperties.ContainsKey("Error") && !after.ExtendedProperties.ContainsKey("Error"))
        return GetStatusChanges(before, after, false);
      return before;
    }

    private IError AddError(
      IAsyncSqlOperation operation,
      ErrorCategory category,
      string description,
      string help,
      TextSpan source)
    {
      return operation.ErrorProvider?.AddError(category, description, help, source);
    }

    /// <summary>
    /// Each row array must follow the order of the 16 columns added here. KeyField and ParentField
    /// hold each item's id and parent id, which lets the rows form a tree, and Disabled carries the
    /// inactive flag taken from OTHER_XML.
    /// </summary>
    private DataTable CreatePlanTable(List<OqPlanItem> planItems)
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
      foreach (OqPlanItem row in planItems)
        dataTable.Rows.Add(new object[16]{row.Name, row.ObjectOwner, row.ObjectName, row.OptimizerMode, row.Options, row.Step, row.GetId(), row.GetParentId(), row.Cost, row.Bytes, row.Rows, row.PartitionStart, row.PartitionStop, row.Description, row.ImageIndex, row.IsInactive()});
      return dataTable;
    }

    /// <summary>
    /// Numbers the steps in post-order, so children are numbered before their parent. For example,
    /// if root 0 has child 1 and child 1 has child 2, the calls reach 2 first (step 1), then 1
    /// (step 2), then 0 (step 3). Each call scans the whole list for children.
    /// </summary>
    private void NumberPlanSteps(IList<OqPlanItem> planItems, OqPlanItem item, ref int counter)
    {
      int count = planItems.Count;
      for (int index = 0; index < count; ++index)
      {
        OqPlanItem row = planItems[index];
        if (row.GetParentId() == item.GetId())
          NumberPlanSteps(planItems, row, ref counter);
      }
      ++counter;
      item.SetStep(counter, count);
    }

    private DataTable GetExecutionPlan(CancelableCommand command, ISqlStatement statement)
    {
      try
      {
        List<OqPlanItem> planItems = ExplainPlan(command, statement);
        // A cancellation noticed after the explain step becomes an OperationCanceledException
        // instead of returning a plan.
        return !IsCancelling ? CreatePlanTable(planItems) : throw new OperationCanceledException();
      }
      catch (OracleException)
      {
        throw;
      }
    }

    private bool TryGetOtherXmlOrdinal(IDataReader reader, out int ordinal)
    {
      if (reader.HasColumn("OTHER_XML"))
      {
        ordinal = reader.GetOrdinal("OTHER_XML");
        return true;
      }
      ordinal = -1;
      return false;
    }

    /// <summary>
    /// The finally block removes this run's PLAN_TABLE rows whether or not reading succeeded.
    /// </summary>
    private List<OqPlanItem> ExplainPlan(CancelableCommand command, ISqlStatement statement)
    {
      List<OqPlanItem> planItems = new List<OqPlanItem>();
      // The unique id separates this run's rows from other plans in the same PLAN_TABLE and lets
      // the cleanup delete exactly these rows.
      string statementId = CreateStatementId();
      try
      {
        command.CommandText = "EXPLAIN PLAN SET STATEMENT_ID = '" + statementId + "' FOR " + statement.Text;
        command.ExecuteNonQuery();
        // CONNECT BY walks from ID 0 down through PARENT_ID links, staying within the same
        // statement id.
        command.CommandText = "SELECT * FROM PLAN_TABLE CONNECT BY PRIOR ID = PARENT_ID AND PRIOR STATEMENT_ID = STATEMENT_ID START WITH ID = 0 AND STATEMENT_ID = '" + statementId + "' ORDER BY ID";
        using (IDataReader reader = command.ExecuteReader())
        {
          int otherXmlOrdinal;
          // When OTHER_XML exists, all rows are read here. The XML is parsed from each row in turn
          // until one parse returns a list, and each parsed node then marks the plan item with the
          // matching id as inactive or not.
          if (TryGetOtherXmlOrdinal(reader, out otherXmlOrdinal))
          {
            IList<OqPlanNode> planNodes = null;
            while (reader.Read())
            {
              planItems.Add(new OqPlanItem(reader));
              if (planNodes == null)
                planNodes = ParseOtherXml(reader.GetValue(otherXmlOrdinal));
            }
            if (planNodes != null)
            {
              for (int index = 0; index < planNodes.Count; ++index)
              {
                OqPlanNode planNode = planNodes[index];
                OqPlanItem row = planItems.Where<OqPlanItem>(pi => pi.GetId() == (decimal) planNode.Id).FirstOrDefault<OqPlanItem>();
                if (row != null)
                  row.SetIsInactive(planNode.IsInactive);
              }
            }
          }
          // This loop adds rows only when OTHER_XML is absent; otherwise the reader is already
          // exhausted.
          while (reader.Read())
            planItems.Add(new OqPlanItem(reader));
          int counter = 0;
          // Assumes at least one plan row; an empty result makes planItems[0] throw.
          NumberPlanSteps(planItems, planItems[0], ref counter);
        }
      }
      finally
      {
        // Cleanup errors are swallowed so they neither replace an exception from the explain step
        // nor fail a successful one.
        try
        {
          command.CommandText = "DELETE FROM PLAN_TABLE WHERE STATEMENT_ID = '" + statementId + "'";
          command.ExecuteNonQuery();
        }
        catch
        {
        }
      }
      return planItems;
    }

    /// <summary>
    /// Returns null for DBNull, for a non-string value or for XML that fails to load; in those
    /// cases no inactive flags change.
    /// </summary>
    private IList<OqPlanNode> ParseOtherXml(object value)
    {
      if (Convert.IsDBNull(value))
        return null;
      if (value is string xml)
      {
        XmlDocument xmlDocument = new XmlDocument();
        try
        {
          xmlDocument.LoadXml(xml);
        }
        catch
        {
          return null;
        }
        return OqPlanNode.Load(xmlDocument);
      }
      return null;
    }

    /// <summary>
    /// Uses the first 15 of the GUID's 16 bytes as two-digit uppercase hex, which gives 30
    /// characters (a byte of 10 becomes "0A").
    /// </summary>
    private static string CreateStatementId()
    {
      byte[] byteArray = Guid.NewGuid().ToByteArray();
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(30);
      for (int index = 0; index < byteArray.Length - 1; ++index)
        stringBuilder.Append(string.Format("{0:X2}", byteArray[index]));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// The query runs on the command's own connection, so the v$mystat snapshots see the same
    /// session. Out parameters cannot be captured by lambdas, so the callback writes to locals that
    /// are copied out after Start returns.
    /// </summary>
    private DataTable ExecuteQuery(CancelableCommand command, out double executionSeconds, out double fetchSeconds)
    {
      DataTable unwrappedTable = null;
      double totalExecutionTime = 0.0;
      double fetchTime = 0.0;
      using (ISqlExecutor sqlExecutor = ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<ISqlExecutor>())
      {
        sqlExecutor.ConnectionSupport = ConnectionSupport;
        sqlExecutor.ExternalConnection = command.Connection;
        sqlExecutor.ParameterCheck = true;
        sqlExecutor.Sql = queryText;
        sqlExecutor.AfterDataTableOpened += (sender, args) =>
        {
          // When rows remain unfetched, the handler takes over fetching and fills the table itself
          // with a row cap attached.
          if (!args.Table.IsFetchFinished)
          {
            IDataReader dataReader = args.Table.GetInfo().DataReader;
            args.FetchingHandled = true;
            args.Table.RowFetched += (locSender, locArgs) =>
            {
              // This check runs for each fetched row; below 10000 rows the handler does nothing.
              if (args.Table.Rows.Count < 10000)
                return;
              AddError(sqlExecutor, ErrorCategory.Warning, string.Format(CultureInfo.CurrentCulture, ProviderSR.ProfilerResultLimited, 10000), sqlExecutor.Moniker, new TextSpan());
              // At the cap, the handler logs a warning, reads the remaining rows without storing
              // them, cancels the fetch and takes the "after" snapshot immediately.
              do
                ;
              while (dataReader.Read());
              args.Table.CancelFetch();
              unwrappedTable = GetSessionStatistics(command);
            };
            args.Table.Fill();
          }
          ISqlExecutionTiming executionTiming = sqlExecutor.ExecutionTiming;
          executionTiming.FinishTiming(TimingMode.Client);
          totalExecutionTime = executionTiming.ExecuteTime;
          fetchTime = executionTiming.FetchTime;
          // Skips a second snapshot when the row-cap path has already taken one.
          if (unwrappedTable != null)
            return;
          unwrappedTable = GetSessionStatistics(command);
        };
        sqlExecutor.Start(true);
        // If the callback has not run by the time Start returns, both times stay 0 and null is
        // returned, which leaves the snapshot to ProfileStatement.
        executionSeconds = totalExecutionTime;
        fetchSeconds = fetchTime;
        return unwrappedTable;
      }
    }
  }
}
