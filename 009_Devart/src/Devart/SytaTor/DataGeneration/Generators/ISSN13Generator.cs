using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives ISSNs as EAN-13 numbers: 977, the seven digits of an ISSN, 00 and the EAN check digit.
	/// </summary>
	[DgInfo(Name = "GeneratorNameISSN13", Description = "GeneratorDescriptionISSN13", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?issn_?13(_.*)?", MinLen = 13, Priority = 91)]
	public class ISSN13Generator : IdentifierGenerator
	{
		public ISSN13Generator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = "977" + Next(Digits, 7) + "00";
			return digits + EanCheckDigit(digits);
		}
	}
}
