/*
 * Adapts the shared SQL profiler control to Oracle. Query-plan elements are the default element
 * type and are labelled "EXPLAIN PLAN". Each plan row supplies its own description and image
 * through its "Description" and "ImageIndex" columns. Two server-output runs can be compared only
 * when both loaded without error. Every other element type falls back to the base control's
 * behaviour.
 */
using System.Data;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.QueryProfiler;
using Devart.Shell;

namespace Devart.SytaTor
{
  /// <summary>
  /// Represents a UI that displays system statistics or information about processes in the database.
  /// </summary>
  internal class OracleProfilerControl : SqlProfilerControl
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="OracleProfilerControl"/> class.
    /// </summary>
    public OracleProfilerControl() : base(ServiceManager.GetContainer(Constants.OracleProviderId))
    {
    }

    #endregion Constructors

    #region Overridden Methods

    public override string GetDescription(IQueryProfilerElement element, object item)
    {
      if (element.ElementType != ProfilerElementType.QueryPlan)
        return base.GetDescription(element, item);

      // Plan items are cast directly to DataRowView rather than tested with "as" as in
      // GetImageIndex. The Description value is returned, or null when it is not a string.
      DataRowView elementView = (DataRowView) item;
      return elementView["Description"] as string;
    }

    public override int GetImageIndex(ProfilerElementType elementType, object item)
    {
      if (elementType == ProfilerElementType.QueryPlan)
      {
        // Items that are not DataRowView rows fall through to the base implementation. For rows,
        // the stored ImageIndex value is translated by ServiceManager.Images into the index
        // actually used.
        DataRowView elementView = item as DataRowView;
        if (elementView != null)
          return ServiceManager.Images.GetImageIndex((int) elementView["ImageIndex"]);
      }
      return base.GetImageIndex(elementType, item);
    }

    /// <summary>
    /// Only the plan element gets an Oracle-specific operation label; all others keep the base
    /// label.
    /// </summary>
    protected override string GetElementOperation(ProfilerElementType elementType)
    {
      if (elementType == ProfilerElementType.QueryPlan)
        return "EXPLAIN PLAN";

      return base.GetElementOperation(elementType);
    }

    protected override float Delta => 0;

    protected override string SqlProfilerComparePropertiesHeader
    {
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "'longness' can be accepted")]
      get { return OracleSR.SqlProfilerComparePropertiesHeader; }
    }

    protected override ProfilerElementType DefaultProfileElementType => ProfilerElementType.QueryPlan;

    protected override SqlProfilerStatusControl CreateStatusControl()
    {
      return new OracleProfilerStatusControl();
    }

    protected override bool CanCompare(IQueryProfilerElement first, IQueryProfilerElement second)
    {
      // A pair of server-output elements is comparable only when neither is faulty. Mixed pairs
      // and every other element type use the base rule.
      if (first.ElementType == second.ElementType &&
        first.ElementType == ProfilerElementType.ServerOutput)
        return !IsFaultyServerOutput(first) && !IsFaultyServerOutput(second);

      return base.CanCompare(first, second);
    }

    /// <summary>
    /// Output counts as faulty when Data is not a DataTable (including null) or when the table
    /// carries an "Error" extended property. OracleProfilerStatusControl checks that same key
    /// before showing an error message instead of the table.
    /// </summary>
    private static bool IsFaultyServerOutput(IQueryProfilerElement element)
    {
      DataTable serverOutputTable = element.Data as DataTable;
      if (serverOutputTable == null || serverOutputTable.ExtendedProperties.ContainsKey("Error"))
        return true;
      return false;
    }
    #endregion  Overridden Methods
  }
}
