namespace Devart.SytaTor.Documenter.Model
{
	/// <summary>
	/// Where and how a document is written: the folder (Path), the file or folder name (Output, the
	/// cover's title by default, with a time stamp unless AppendTimestamp is off), the format, and
	/// whether it is opened once written.
	/// </summary>
	public class GenerationOptions
	{
		public string Path { get; set; }

		public string Output { get; set; }

		public bool AppendTimestamp { get; set; } = true;

		public FileFormat FileFormat { get; set; } = FileFormat.Html;

		public bool OpenAfterGeneration { get; set; } = true;
	}
}
