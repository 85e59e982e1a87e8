using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives ten-character ISBNs: nine digits and their modulus 11 check character (X for 10).
	/// </summary>
	[DgInfo(Name = "GeneratorNameISBN", Description = "GeneratorDescriptionISBN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?isbn(_?10)?(_.*)?", MinLen = 10, Priority = 90)]
	public class ISBNGenerator : IdentifierGenerator
	{
		public ISBNGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next(Digits, 9);
			return digits + Modulus11CheckCharacter(digits);
		}
	}
}
