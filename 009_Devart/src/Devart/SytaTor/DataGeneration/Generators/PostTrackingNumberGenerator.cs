using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives UPU S10 postal item numbers: a two-letter service indicator, an eight-digit serial
	/// number, its check digit (weights 8, 6, 4, 2, 3, 5, 9, 7; 11 less the sum modulo 11, 0 for 10
	/// and 5 for 11) and a country code.
	/// </summary>
	[DgInfo(Name = "GeneratorNamePostTrackingNumber", Description = "GeneratorDescriptionPostTrackingNumber", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @".*(tracking|track_?(no|num|number)).*", MinLen = 13, Priority = 90)]
	public class PostTrackingNumberGenerator : IdentifierGenerator
	{
		private static readonly string[] countries = { "US", "GB", "DE", "FR", "CA", "CN", "JP", "NL", "CH", "AU", "SE", "IT" };

		public PostTrackingNumberGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string serial = Next(Digits, 8);
			int[] weights = { 8, 6, 4, 2, 3, 5, 9, 7 };
			int check = 11 - serial.Select((c, i) => (c - '0') * weights[i]).Sum() % 11;
			return Next("CELRUV", 1) + Next(Letters, 1) + serial + (check == 10 ? 0 : check == 11 ? 5 : check) + countries[Random.Next(0, countries.Length)];
		}
	}
}
