/*
 * Fixed English captions for the Find Invalid Objects command, its tool window and the window's
 * four list columns.
 */
namespace Devart.SytaTor
{
    /// <summary>
    /// Texts of Find Invalid Objects.
    /// </summary>
    public static class FindInvalidObjectsSR
    {
        public static string FindInvalidObjectsCommandText => "Find Invalid Objects";
        public static string FindInvalidObjectsToolWindow => "Invalid Objects";
        public static string InvalidObjectsColumnType => "Type";
        public static string InvalidObjectsColumnDatabase => "Database";
        public static string InvalidObjectsColumnName => "Name";
        public static string InvalidObjectsColumnInvalidReason => "Invalid Reason";
    }
}
