using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives SEDOL codes: six digits or consonants and the check digit that makes their sum weighed
	/// 1, 3, 1, 7, 3, 9 (letters as 10 + their place from A) a multiple of 10.
	/// </summary>
	[DgInfo(Name = "GeneratorNameSEDOL", Description = "GeneratorDescriptionSEDOL", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?sedol(_.*)?", MinLen = 7, Priority = 90)]
	public class SEDOLGenerator : IdentifierGenerator
	{
		public SEDOLGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string code = Next(Digits + "BCDFGHJKLMNPQRSTVWXYZ", 6);
			int[] weights = { 1, 3, 1, 7, 3, 9 };
			int sum = code.Select((c, i) => (char.IsDigit(c) ? c - '0' : c - 'A' + 10) * weights[i]).Sum();
			return code + (10 - sum % 10) % 10;
		}
	}
}
