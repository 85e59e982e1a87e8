/*
 * Builds random EAN-13 numbers by drawing twelve digits and appending the check digit that the
 * IdentifierGenerator base computes from them.
 */
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives EAN-13 article numbers: twelve digits and their EAN check digit.
	/// </summary>
	[DgInfo(Name = "GeneratorNameEAN13", Description = "GeneratorDescriptionEAN13", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?(ean|ean_?13|gtin|barcode)(_.*)?", MinLen = 13, Priority = 90)]
	public class EAN13Generator : IdentifierGenerator
	{
		public EAN13Generator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			// The first digit comes from 1 to 9, so no value starts with zero; 1 plus 11 digits
			// plus the check digit give the 13 characters that MinLen asks for.
			string digits = Next("123456789", 1) + Next(Digits, 11);
			return digits + EanCheckDigit(digits);
		}
	}
}
