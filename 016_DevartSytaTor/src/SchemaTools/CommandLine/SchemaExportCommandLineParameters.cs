namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The options of /schemaexport: the script file written and the project file read.
	/// </summary>
	public class SchemaExportCommandLineParameters : BaseCommandLineParameters
	{
		public string OutputFile { get; set; }

		public string ProjectFile { get; set; }
	}
}
