using System.IO;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the contents of files of the options' folder (those SearchPattern names), drawn at
	/// random: their bytes for a binary column, else their text cut to the greatest length.
	/// </summary>
	[DgInfo(Name = "GeneratorNameFilesFolder", Description = "GeneratorDescriptionFilesFolder", ResourceSource = typeof(GeneratorsSR))]
	public class FilesFolderGenerator : DataGenerator<object>
	{
		private string[] files;

		public FilesFolderGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			var folderOptions = (FilesFolderGeneratorOptions)options;
			if (files == null)
			{
				files = Directory.GetFiles(folderOptions.Folder, string.IsNullOrEmpty(folderOptions.SearchPattern) ? "*" : folderOptions.SearchPattern);
			}
			if (files.Length == 0)
			{
				return null;
			}
			string file = files[Random.Next(0, files.Length)];
			IDgColumnTypeHelper helper = folderOptions.Container?.Resolve<IDgColumnTypeHelper>();
			if (helper != null && options.ColumnType != null && (helper.IsBinary(options.ColumnType) || helper.IsBlob(options.ColumnType)))
			{
				return File.ReadAllBytes(file);
			}
			string text = File.ReadAllText(file);
			return folderOptions.MaxStringLenght > 0 && text.Length > folderOptions.MaxStringLenght ? text.Substring(0, folderOptions.MaxStringLenght) : text;
		}
	}
}
