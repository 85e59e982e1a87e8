using System.Globalization;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives international securities identification numbers: a country code, a nine-character
	/// national number and the Luhn check digit of their characters as numbers (A=10...Z=35).
	/// </summary>
	[DgInfo(Name = "GeneratorNameISIN", Description = "GeneratorDescriptionISIN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?isin(_.*)?", MinLen = 12, Priority = 90)]
	public class ISINGenerator : IdentifierGenerator
	{
		private static readonly string[] countries = { "US", "GB", "DE", "FR", "JP", "CH", "CA", "NL", "AU", "IE", "LU", "IT", "ES", "SE" };

		public ISINGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string code = countries[Random.Next(0, countries.Length)] + Next(Digits + Letters, 9);
			return code + LuhnCheckDigit(string.Concat(code.Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString(CultureInfo.InvariantCulture))));
		}
	}
}
