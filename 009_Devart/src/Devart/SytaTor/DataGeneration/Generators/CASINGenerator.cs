using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives CAS registry numbers: 2 to 7 digits, 2 digits and the check digit, the sum of the other
	/// digits weighed 1, 2, 3... from the right, modulo 10.
	/// </summary>
	[DgInfo(Name = "GeneratorNameCASIN", Description = "GeneratorDescriptionCASIN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?cas(_?(rn|no|num|number))?(_.*)?", MinLen = 12, Priority = 90)]
	public class CASINGenerator : IdentifierGenerator
	{
		public CASINGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next("123456789", 1) + Next(Digits, Random.Next(1, 7)) + Next(Digits, 2);
			int sum = digits.Reverse().Select((c, i) => (c - '0') * (i + 1)).Sum();
			return digits.Substring(0, digits.Length - 2) + "-" + digits.Substring(digits.Length - 2) + "-" + sum % 10;
		}
	}
}
