/*
 * Supplies fixed English captions for buttons, object kinds, size units and other shared labels,
 * each as a read-only property that returns a constant string.
 */
namespace Devart.Shell
{
    /// <summary>
    /// Common words the parts show.
    /// </summary>
    public static class GlossaryRes
    {
        public static string General => "General";
        /// <summary>
        /// OkButton and CancelButton caption the dialog buttons of CustomValueEditor and
        /// FolderBrowserForm.
        /// </summary>
        public static string OkButton => "OK";
        public static string CancelButton => "Cancel";
        public static string IgnoreButton => "Ignore";
        public static string IgnoreAllErrors => "Ignore All";
        public static string AbortButton => "Abort";
        /// <summary>
        /// Follows the file dialog filter format, where descriptions and patterns alternate between
        /// bars, so this offers CSV files first and all files second.
        /// </summary>
        public static string CsvFileFilter => "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
        public static string Functions => "Functions";
        public static string Objects => "Objects";
        public static string Procedures => "Procedures";
        public static string Triggers => "Triggers";
        public static string Packages => "Packages";
        public static string PackageBodies => "Package Bodies";
        public static string ArrayTypes => "Array Types";
        public static string TableTypes => "Table Types";
        public static string ObjectTypes => "Object Types";
        public static string TypeBodies => "Type Bodies";
        public static string Status => "Status";
        public static string Program => "Program";
        public static string Value => "Value";
        public static string Query => "Query";
        public static string Type => "Type";
        public static string Users => "Users";
        public static string Roles => "Roles";
        public static string Profiles => "Profiles";
        public static string UnitsBytes => "Bytes";
        public static string UnitsKBytes => "KB";
        public static string UnitsMBytes => "MB";
        public static string Empty => "(empty)";
        public static string YesButton => "Yes";
        public static string NoButton => "No";
        public static string Tables => "Tables";
        public static string Output => "Output";
        public static string Views => "Views";
        public static string Sequences => "Sequences";
        public static string Schema => "Schema";
        /// <summary>
        /// Back and Next carry angle brackets that point in their direction.
        /// </summary>
        public static string BackButton => "< Back";
        public static string NextButton => "Next >";
        public static string FinishButton => "Finish";
        public static string CloseButton => "Close";
        /// <summary>
        /// The move-button captions are bracket marks only: &gt; to add, &lt; to remove, &lt;&lt;
        /// to remove all.
        /// </summary>
        public static string AddButton => ">";
        public static string RemoveButton => "<";
        public static string RemoveAllButton => "<<";
    }
}
