using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives UPC-A product codes: eleven digits and their check digit (odd places weigh 3).
	/// </summary>
	[DgInfo(Name = "GeneratorNameUPC", Description = "GeneratorDescriptionUPC", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?upc(_?a)?(_.*)?", MinLen = 12, Priority = 90)]
	public class UPCGenerator : IdentifierGenerator
	{
		public UPCGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next(Digits, 11);
			return digits + EanCheckDigit(digits);
		}
	}
}
