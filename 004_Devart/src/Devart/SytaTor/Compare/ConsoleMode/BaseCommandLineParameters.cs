namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// The options of a comparison's console command, as "save as command line" writes them;
	/// without NeedAssemblyName the line leaves the program out.
	/// </summary>
	public class BaseCommandLineParameters : ConnectableCommandLineParameters
	{
		public bool NeedAssemblyName { get; set; } = true;
	}
}
