using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives ten-character ISMNs: M, eight digits and the check digit, which is that of the ISMN-13
	/// 979-0 and the same digits.
	/// </summary>
	[DgInfo(Name = "GeneratorNameISMN", Description = "GeneratorDescriptionISMN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?ismn(_?10)?(_.*)?", MinLen = 10, Priority = 90)]
	public class ISMNGenerator : IdentifierGenerator
	{
		public ISMNGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next(Digits, 8);
			return "M" + digits + EanCheckDigit("9790" + digits);
		}
	}
}
