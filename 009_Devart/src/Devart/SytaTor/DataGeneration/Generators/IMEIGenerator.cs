using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives IMEI numbers: an eight-digit type allocation code, a six-digit serial number and their
	/// Luhn check digit.
	/// </summary>
	[DgInfo(Name = "GeneratorNameIMEI", Description = "GeneratorDescriptionIMEI", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?imei(_.*)?", MinLen = 15, Priority = 90)]
	public class IMEIGenerator : IdentifierGenerator
	{
		public IMEIGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next(Digits, 14);
			return digits + LuhnCheckDigit(digits);
		}
	}
}
