/*
 * Serves the plan-step descriptions through a ResourceManager subclass that answers from a fixed
 * in-memory dictionary instead of resource files.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Devart.SytaTor.Oracle
{
  /// <summary>
  /// The descriptions of the execution plan's steps, by the step's operation and options
  /// ("TableAccess_Full"); {0} and {1} are the object's owner and name. A step without one has none.
  /// </summary>
  internal static class OraclePlanSR
  {
    /// <summary>
    /// One shared instance is created when the type is first used.
    /// </summary>
    public static ResourceManager ResourceManager { get; } = new PlanResourceManager();

    private class PlanResourceManager : ResourceManager
    {
      /// <summary>
      /// Keys join the operation and its options with an underscore, so a full table access is
      /// TableAccess_Full; the texts are format strings, and "Reads all rows of the table {0}.{1}"
      /// with SCOTT and EMP gives "Reads all rows of the table SCOTT.EMP".
      /// </summary>
      private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
      {
        ["SelectStatement"] = "The query: its rows are returned",
        ["InsertStatement"] = "The INSERT statement",
        ["UpdateStatement"] = "The UPDATE statement",
        ["DeleteStatement"] = "The DELETE statement",
        ["TableAccess_Full"] = "Reads all rows of the table {0}.{1}",
        ["TableAccess_ByIndexRowid"] = "Reads rows of the table {0}.{1} by the rowids an index gives",
        ["Index_RangeScan"] = "Reads a range of the index {0}.{1}",
        ["Index_UniqueScan"] = "Reads one entry of the unique index {0}.{1}",
        ["Index_FullScan"] = "Reads all entries of the index {0}.{1} in order",
        ["Sort_OrderBy"] = "Sorts the rows for ORDER BY",
        ["Sort_GroupBy"] = "Sorts the rows into their groups for GROUP BY",
        ["Sort_Unique"] = "Sorts the rows to remove duplicates",
        ["Sort_Aggregate"] = "Computes an aggregate over the rows",
        ["Filter"] = "Removes the rows that don't meet a condition",
        ["NestedLoops"] = "Joins the rows: the second input is read for each row of the first",
        ["HashJoin"] = "Joins the rows through a hash table of the first input"
      };

      /// <summary>
      /// The culture argument is ignored and the lookup is case-sensitive; an unknown key returns
      /// null, which is how a step ends up without a description.
      /// </summary>
      public override string GetString(string name, CultureInfo culture) => Texts.TryGetValue(name, out string text) ? text : null;
    }
  }
}
