namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The options of /execute and /schemaimport: the script file and its encoding.
	/// </summary>
	public class ExecuteCommandLineParameters : BaseCommandLineParameters
	{
		public string InputFile { get; set; }

		public string Encoding { get; set; }
	}
}
