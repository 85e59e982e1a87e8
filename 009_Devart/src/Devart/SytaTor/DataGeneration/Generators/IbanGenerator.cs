using System.Globalization;
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives international bank account numbers: a country code, the check digits and a national
	/// account number (BBAN) of the country's form. The check digits are 98 less the remainder by
	/// 97 of the BBAN, the country code and 00 read as one number (letters as A=10...Z=35).
	/// </summary>
	[DgInfo(Name = "GeneratorNameIban", Description = "GeneratorDescriptionIban", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?iban(_.*)?", MinLen = 27, Priority = 90)]
	public class IbanGenerator : IdentifierGenerator
	{
		/// <summary>
		/// The countries and their BBANs' forms: n a digit, a a letter, c either.
		/// </summary>
		private static readonly string[][] countries =
		{
			new[] { "DE", "nnnnnnnnnnnnnnnnnn" },
			new[] { "GB", "aaaannnnnnnnnnnnnn" },
			new[] { "FR", "nnnnnnnnnncccccccccccnn" },
			new[] { "NL", "aaaannnnnnnnnn" },
			new[] { "ES", "nnnnnnnnnnnnnnnnnnnn" },
			new[] { "IT", "annnnnnnnnncccccccccccc" },
			new[] { "BE", "nnnnnnnnnnnn" },
			new[] { "CH", "nnnnncccccccccccc" },
			new[] { "AT", "nnnnnnnnnnnnnnnn" }
		};

		public IbanGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string[] country = countries[Random.Next(0, countries.Length)];
			var bban = new StringBuilder();
			foreach (char kind in country[1])
			{
				bban.Append(Next(kind == 'n' ? Digits : kind == 'a' ? Letters : Digits + Letters, 1));
			}
			int remainder = 0;
			foreach (char c in bban + country[0] + "00")
			{
				int value = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
				remainder = (remainder * (value < 10 ? 10 : 100) + value) % 97;
			}
			return country[0] + (98 - remainder).ToString("00", CultureInfo.InvariantCulture) + bban;
		}
	}
}
