using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives NHS numbers: nine digits and the check digit that makes their sum weighed 10...2 plus it
	/// a multiple of 11; numbers whose check would be 10 are not given.
	/// </summary>
	[DgInfo(Name = "GeneratorNameNHS", Description = "GeneratorDescriptionNHS", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?nhs(_?(no|num|number))?(_.*)?", MinLen = 10, Priority = 90)]
	public class NHSGenerator : IdentifierGenerator
	{
		public NHSGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			while (true)
			{
				string digits = Next("123456789", 1) + Next(Digits, 8);
				int check = (11 - digits.Select((c, i) => (c - '0') * (10 - i)).Sum() % 11) % 11;
				if (check != 10)
				{
					return digits + check;
				}
			}
		}
	}
}
