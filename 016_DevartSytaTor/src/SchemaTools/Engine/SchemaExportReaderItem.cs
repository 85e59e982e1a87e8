namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// An item of the export's buffer, which the script is written from in order.
	/// </summary>
	public class SchemaExportReaderItem
	{
		public SchemaExportReaderItem(ReaderItemType itemType, object value)
		{
			ItemType = itemType;
			Value = value;
		}

		public ReaderItemType ItemType { get; }

		/// <summary>
		/// The text of a Text item; null for the others.
		/// </summary>
		public object Value { get; }
	}
}
