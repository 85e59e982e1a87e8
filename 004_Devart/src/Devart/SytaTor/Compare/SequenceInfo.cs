namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A sequence that fills a table's rows (through the table's trigger): its name and owner, and
	/// the table's.
	/// </summary>
	public class SequenceInfo
	{
		public string Owner { get; set; }

		public string Name { get; set; }

		public string TableOwner { get; set; }

		public string TableName { get; set; }
	}
}
