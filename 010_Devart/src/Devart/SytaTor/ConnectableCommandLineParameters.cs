namespace Devart.SytaTor
{
	/// <summary>
	/// The options of a console command on a connection, as a command line is written from them.
	/// </summary>
	public class ConnectableCommandLineParameters
	{
		public string ConnectionString { get; set; }
	}
}
