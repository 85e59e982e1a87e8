using Devart.SytaTor.Compare.ConsoleMode;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of /snapshot: the connection, the schema (DatabaseName) and the snapshot file
	/// written.
	/// </summary>
	public class SnapshotCommandLineParameters : BaseCommandLineParameters
	{
		public string DatabaseName { get; set; }

		public string FileName { get; set; }
	}
}
