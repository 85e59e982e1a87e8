/*
 * Shared string constants for documenter styles, model identifiers, property names and the reader
 * provider key.
 */
namespace Devart.SytaTor
{
	public class DocumenterConstants
	{
		public const string DefaultStyle = "Default";
		public const string DefaultDarkStyle = "Default Dark";
		public const string Cyborg = "Cyborg";
		public const string RootModelUid = "Root[Project]";
		public const string Server = "Server";
		public const string Root = "Root";
		public const string List = "List";
		public const string Project = "Project";
		public const string IncludedProperty = "Included";
		public const string ValueProperty = "Value";
		public const string CheckStateProperty = "CheckState";
		public const string ReaderProvider = "DocumenterReaderProvider";
		/// <summary>
		/// Produces an underscore, then year-month-day, another underscore, then
		/// hour-minute-second, with no colons in the result.
		/// </summary>
		public const string TimestampFormat = "_yyyy-MM-dd_HH-mm-ss";
	}
}
