using System.Globalization;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives IMEISV numbers: the fourteen digits of an IMEI without its check digit and a two-digit
	/// software version (00-98).
	/// </summary>
	[DgInfo(Name = "GeneratorNameIMEISV", Description = "GeneratorDescriptionIMEISV", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @"(.*_)?imei_?sv(_.*)?", MinLen = 16, Priority = 91)]
	public class IMEISVGenerator : IdentifierGenerator
	{
		public IMEISVGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			return Next(Digits, 14) + Random.Next(0, 99).ToString("00", CultureInfo.InvariantCulture);
		}
	}
}
