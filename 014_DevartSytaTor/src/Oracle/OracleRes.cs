/*
 * Fixed English texts for the plan-table editor form and the snapshot destination control. The
 * PlanTableEditorForm entries cover its buttons, its name label, its choice between creating and
 * assigning a table, and its caption.
 */
namespace Devart.SytaTor.Oracle
{
  /// <summary>
  /// Texts of the Oracle forms.
  /// </summary>
  internal static class OracleRes
  {
    public static string SnapshotDestinationControl_lbDatabase_Text => "Schema:";
    public static string PlanTableEditorForm_btOk_Text => "OK";
    public static string PlanTableEditorForm_btHelp_Text => "Help";
    public static string PlanTableEditorForm_btCancel_Text => "Cancel";
    public static string PlanTableEditorForm_lbName_Text => "Enter name of the plan table";
    public static string PlanTableEditorForm_rbCreate_Text => "Create a new table";
    public static string PlanTableEditorForm_rbAssign_Text => "Assign an existing table";
    public static string PlanTableEditorForm_this_Text => "Assign Plan Table";
  }
}
