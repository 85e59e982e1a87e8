namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// An item of the export's buffer: text, or where a transaction of data begins or ends.
	/// </summary>
	public enum ReaderItemType
	{
		Text,
		BeginCommit,
		EndCommit
	}
}
