/*
 * Generates card type names for columns whose names contain "cardtype" or "card_type" and that are
 * at least 16 long, at priority 91. Each value is a uniformly random entry of CreditCardType.All.
 */
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the names of card types (CreditCardType).
	/// </summary>
	[DgInfo(Name = "GeneratorNameCreditCardType", Description = "GeneratorDescriptionCreditCardType", ResourceSource = typeof(GeneratorsSR))]
	[DgMatchPattern(Table = ".*", Column = @".*card_?type.*", MinLen = 16, Priority = 91)]
	public class CreditCardTypeGenerator : IdentifierGenerator
	{
		public CreditCardTypeGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			// Random.Next excludes the count, so any index from 0 to Count − 1 can be drawn.
			return CreditCardType.All[Random.Next(0, CreditCardType.All.Count)].Name;
		}
	}
}
