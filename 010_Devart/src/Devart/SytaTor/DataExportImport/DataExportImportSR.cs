/*
 * Fixed English texts of data export and import: console argument and option descriptions,
 * progress and result messages, and the export wizard's captions, page labels, file filter and
 * command.
 */
namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// Texts of the data export and import: the console's /dataexport and /dataimport and the export wizard.
	/// </summary>
	public static class DataExportImportSR
	{
		/// <summary>
		/// The argument and option descriptions are the values that DataExportCommandLineProvider
		/// lists in its help dictionaries.
		/// </summary>
		public static string CommandLineDataExportArgument => "Exports a table's or a query's rows to a CSV file";
		public static string CommandLineDataImportArgument => "Imports a CSV file's rows into a table";
		public static string CommandLineOptionExportTable => "The table whose rows are exported";
		public static string CommandLineOptionExportQuery => "The query whose rows are exported (instead of /table)";
		public static string CommandLineOptionOutputFile => "The CSV file written";
		public static string CommandLineOptionInputFile => "The CSV file read (a header line of the columns' names, then a line a row)";
		public static string CommandLineOptionImportTargetTable => "The table the rows are inserted into";
		/// <summary>
		/// {0} is the table name, or the query when one is given.
		/// </summary>
		public static string DataExportProgress => "Exporting the rows of {0}...";
		/// <summary>
		/// {0} is the row count and {1} the output file.
		/// </summary>
		public static string DataExportDone => "{0} rows exported to {1}";
		public static string DataImportProgress => "Importing {0} into {1}...";
		public static string DataImportDone => "{0} rows imported into {1}";
		public static string DataExportWizardCaption => "Export Data";
		public static string DataExportWizardExportButton => "Export";
		public static string DataExportSourcePageCaption => "Source";
		public static string DataExportSourcePageDescription => "The table, or a query, whose rows are exported";
		public static string DataExportSourcePageTable => "Table:";
		public static string DataExportSourcePageQuery => "Query (instead of the table):";
		public static string DataExportFilePageCaption => "Output file";
		public static string DataExportFilePageDescription => "The CSV file the rows are written to";
		public static string DataExportFilePageFile => "File:";
		/// <summary>
		/// Pairs of description and pattern separated by bars, as SaveFileDialog.Filter expects:
		/// CSV files first, then all files.
		/// </summary>
		public static string DataExportFileFilter => "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
		public static string DataExportResultPageCaption => "Result";
		public static string DataExportResultPageDescription => "The export's progress and result";
		public static string DataExportFailed => "The export failed: {0}";
		/// <summary>
		/// Text and tooltip of the Export Data command.
		/// </summary>
		public static string DataExportCommand => "Export Data...";
		public static string DataExportCommandTooltip => "Exports a table's rows to a CSV file";
	}
}
