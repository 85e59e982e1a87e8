using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives ISSNs: seven digits and their modulus 11 check character (X for 10), as NNNN-NNNC.
	/// </summary>
	[DgInfo(Name = "GeneratorNameISSN", Description = "GeneratorDescriptionISSN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?issn(_.*)?", MinLen = 9, Priority = 90)]
	public class ISSNGenerator : IdentifierGenerator
	{
		public ISSNGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next(Digits, 7);
			return digits.Substring(0, 4) + "-" + digits.Substring(4) + Modulus11CheckCharacter(digits);
		}
	}
}
