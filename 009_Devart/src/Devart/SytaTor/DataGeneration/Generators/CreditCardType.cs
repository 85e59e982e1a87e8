using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// A kind of payment card: its name, the prefixes (issuer identification) its numbers begin with
	/// and their length.
	/// </summary>
	public class CreditCardType
	{
		public static readonly IList<CreditCardType> All = new[]
		{
			new CreditCardType("Visa", 16, "4"),
			new CreditCardType("MasterCard", 16, "51", "52", "53", "54", "55"),
			new CreditCardType("American Express", 15, "34", "37"),
			new CreditCardType("Discover", 16, "6011", "65"),
			new CreditCardType("JCB", 16, "3528", "3589"),
			new CreditCardType("Diners Club", 14, "36", "38")
		};

		private CreditCardType(string name, int length, params string[] prefixes)
		{
			Name = name;
			Length = length;
			Prefixes = prefixes;
		}

		public string Name { get; }

		public int Length { get; }

		public IList<string> Prefixes { get; }
	}
}
