namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Where Generate Script As puts the script: the clipboard, a new SQL document, or a file not
	/// opened.
	/// </summary>
	public enum OutputType
	{
		Clipboard,
		File,
		FileWithoutOpening
	}
}
