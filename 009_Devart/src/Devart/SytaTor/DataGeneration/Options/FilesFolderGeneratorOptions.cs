using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of values read from the files of a folder (those SearchPattern names): their text
	/// for a text column, their bytes for a binary one.
	/// </summary>
	[Serializable]
	public class FilesFolderGeneratorOptions : StringGeneratorOptions
	{
		public FilesFolderGeneratorOptions()
		{
		}

		public FilesFolderGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string Folder { get; set; }

		public string SearchPattern { get; set; } = "*";
	}
}
