using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of values read from the lines of a text file.
	/// </summary>
	[Serializable]
	public class TextFileGeneratorOptions : StringGeneratorOptions
	{
		public TextFileGeneratorOptions()
		{
		}

		public TextFileGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string FileName { get; set; }
	}
}
