using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives vehicle identification numbers: seventeen digits and letters but I, O and Q, the ninth
	/// the check character: the characters' values weighed 8, 7, 6, 5, 4, 3, 2, 10, 0, 9...2, summed
	/// modulo 11, X for 10.
	/// </summary>
	[DgInfo(Name = "GeneratorNameVIN", Description = "GeneratorDescriptionVIN", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?vin(_?(no|num|number))?(_.*)?", MinLen = 17, Priority = 90)]
	public class VINGenerator : IdentifierGenerator
	{
		private const string characters = "0123456789ABCDEFGHJKLMNPRSTUVWXYZ";
		private const string values = "012345678912345678123457923456789";

		public VINGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			char[] vin = Next(characters, 17).ToCharArray();
			int[] weights = { 8, 7, 6, 5, 4, 3, 2, 10, 0, 9, 8, 7, 6, 5, 4, 3, 2 };
			int check = vin.Select((c, i) => (values[characters.IndexOf(c)] - '0') * weights[i]).Sum() % 11;
			vin[8] = check == 10 ? 'X' : (char)('0' + check);
			return new string(vin);
		}
	}
}
