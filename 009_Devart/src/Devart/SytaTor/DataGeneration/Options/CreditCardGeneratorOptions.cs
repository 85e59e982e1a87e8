using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of card numbers: the name of the card type (CreditCardType) they are of; any type
	/// when empty.
	/// </summary>
	[Serializable]
	public class CreditCardGeneratorOptions : StringGeneratorOptions
	{
		public CreditCardGeneratorOptions()
		{
		}

		public CreditCardGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string CardType { get; set; }
	}
}
