using System.Globalization;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives ABA routing transit numbers: a Federal Reserve prefix (01-12, 21-32, 61-72, 80), six
	/// digits and the check digit that makes 3(d1+d4+d7) + 7(d2+d5+d8) + (d3+d6+d9) a multiple of 10.
	/// </summary>
	[DgInfo(Name = "GeneratorNameAbaRtn", Description = "GeneratorDescriptionAbaRtn", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @".*(aba|routing).*", MinLen = 9, Priority = 90)]
	public class AbaRtnGenerator : IdentifierGenerator
	{
		public AbaRtnGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			int prefix = new[] { Random.Next(1, 13), Random.Next(21, 33), Random.Next(61, 73), 80 }[Random.Next(0, 4)];
			string digits = prefix.ToString("00", CultureInfo.InvariantCulture) + Next(Digits, 6);
			int[] weights = { 3, 7, 1 };
			int sum = digits.Select((c, i) => (c - '0') * weights[i % 3]).Sum();
			return digits + (10 - sum % 10) % 10;
		}
	}
}
