/*
 * Produces random ISMN-13 values, all with the fixed 9790 prefix and an EAN check digit from the
 * IdentifierGenerator base.
 */
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives thirteen-digit ISMNs: 9790, eight digits and their EAN check digit.
	/// </summary>
	[DgInfo(Name = "GeneratorNameISMN13", Description = "GeneratorDescriptionISMN13", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?ismn_?13(_.*)?", MinLen = 13, Priority = 91)]
	public class ISMN13Generator : IdentifierGenerator
	{
		public ISMN13Generator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			// 4 prefix digits plus 8 random ones give 12; the check digit makes 13, which matches
			// MinLen.
			string digits = "9790" + Next(Digits, 8);
			return digits + EanCheckDigit(digits);
		}
	}
}
