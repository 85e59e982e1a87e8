using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives CUSIP numbers: a six-character issuer, a two-character issue and the check digit: the
	/// characters' values (digits, A=10...Z=35) doubled at even places, their digits summed, and the
	/// digit that makes the sum a multiple of 10.
	/// </summary>
	[DgInfo(Name = "GeneratorNameCUSIP", Description = "GeneratorDescriptionCUSIP", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?cusip(_.*)?", MinLen = 9, Priority = 90)]
	public class CUSIPGenerator : IdentifierGenerator
	{
		public CUSIPGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string code = Next(Digits, 3) + Next(Digits + Letters, 3) + Next(Digits + Letters, 2);
			int sum = 0;
			for (int i = 0; i < code.Length; i++)
			{
				int value = char.IsDigit(code[i]) ? code[i] - '0' : code[i] - 'A' + 10;
				if (i % 2 == 1)
				{
					value *= 2;
				}
				sum += value / 10 + value % 10;
			}
			return code + (10 - sum % 10) % 10;
		}
	}
}
