using System.IO;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the lines of the options' text file that are not empty, drawn at random and cut to the
	/// greatest length; the file is read at the first value.
	/// </summary>
	[DgInfo(Name = "GeneratorNameTextFile", Description = "GeneratorDescriptionTextFile", ResourceSource = typeof(GeneratorsSR))]
	public class TextFileGenerator : DataGenerator<string>
	{
		private string[] lines;

		public TextFileGenerator(TextFileGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			var fileOptions = (TextFileGeneratorOptions)options;
			if (lines == null)
			{
				lines = File.ReadAllLines(fileOptions.FileName).Where(line => line.Length > 0).ToArray();
			}
			if (lines.Length == 0)
			{
				return null;
			}
			string value = lines[Random.Next(0, lines.Length)];
			return fileOptions.MaxStringLenght > 0 && value.Length > fileOptions.MaxStringLenght ? value.Substring(0, fileOptions.MaxStringLenght) : value;
		}
	}
}
