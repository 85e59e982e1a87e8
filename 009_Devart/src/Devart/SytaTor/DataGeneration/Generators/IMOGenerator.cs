using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives IMO ship numbers: six digits and the last digit of their sum weighed 7, 6, 5, 4, 3, 2.
	/// </summary>
	[DgInfo(Name = "GeneratorNameIMO", Description = "GeneratorDescriptionIMO", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?imo(_?(no|num|number))?(_.*)?", MinLen = 7, Priority = 90)]
	public class IMOGenerator : IdentifierGenerator
	{
		public IMOGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string digits = Next("123456789", 1) + Next(Digits, 5);
			return digits + digits.Select((c, i) => (c - '0') * (7 - i)).Sum() % 10;
		}
	}
}
