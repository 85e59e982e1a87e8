using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives card numbers of the options' card type (of any type when it names none): a prefix of
	/// the type, random digits and the Luhn check digit, as many digits as the type's numbers have.
	/// </summary>
	[DgInfo(Name = "GeneratorNameCreditCard", Description = "GeneratorDescriptionCreditCard", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(CreditCardGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = @".*(credit_?card|card_?(no|num|number)|cc_?(no|num|number)).*", MinLen = 16, Priority = 90)]
	public class CreditCardGenerator : IdentifierGenerator
	{
		public CreditCardGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			string name = (options as CreditCardGeneratorOptions)?.CardType;
			CreditCardType type = CreditCardType.All.FirstOrDefault(t => t.Name == name) ?? CreditCardType.All[Random.Next(0, CreditCardType.All.Count)];
			string prefix = type.Prefixes[Random.Next(0, type.Prefixes.Count)];
			string digits = prefix + Next(Digits, type.Length - prefix.Length - 1);
			return digits + LuhnCheckDigit(digits);
		}
	}
}
