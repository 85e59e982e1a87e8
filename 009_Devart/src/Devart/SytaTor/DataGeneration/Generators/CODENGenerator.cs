using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives CODEN designations: five letters and the check character, the letters (A=1...Z=26)
	/// weighed 11, 7, 5, 3, 1 and summed modulo 34, given as A...Z for 1...26, 2...8 for 27...33 and
	/// 9 for 0.
	/// </summary>
	[DgInfo(Name = "GeneratorNameCODEN", Description = "GeneratorDescriptionCODEN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?coden(_.*)?", MinLen = 6, Priority = 90)]
	public class CODENGenerator : IdentifierGenerator
	{
		public CODENGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string letters = Next(Letters, 5);
			int[] weights = { 11, 7, 5, 3, 1 };
			int check = letters.Select((c, i) => (c - 'A' + 1) * weights[i]).Sum() % 34;
			return letters + (check == 0 ? '9' : check <= 26 ? (char)('A' + check - 1) : (char)('2' + check - 27));
		}
	}
}
