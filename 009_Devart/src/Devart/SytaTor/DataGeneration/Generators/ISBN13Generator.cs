/*
 * Produces random ISBN-13 values that are valid EAN-13 numbers, with the check digit supplied by
 * the IdentifierGenerator base.
 */
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives thirteen-digit ISBNs: 978 or 979, nine digits and their EAN check digit.
	/// </summary>
	[DgInfo(Name = "GeneratorNameISBN13", Description = "GeneratorDescriptionISBN13", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?isbn_?13(_.*)?", MinLen = 13, Priority = 91)]
	public class ISBN13Generator : IdentifierGenerator
	{
		public ISBN13Generator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			// Picks the 978 or 979 prefix with equal chance; 3 prefix digits plus 9 random ones
			// make the 12 digits the check digit is computed over.
			string digits = (Random.Next(0, 2) == 0 ? "978" : "979") + Next(Digits, 9);
			return digits + EanCheckDigit(digits);
		}
	}
}
