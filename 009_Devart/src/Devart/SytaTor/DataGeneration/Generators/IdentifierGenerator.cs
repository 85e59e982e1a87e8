using System.Linq;
using System.Text;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// The base of the generators of identifiers with check digits: random characters and the
	/// check digit schemes they share.
	/// </summary>
	[DgOptionsType(typeof(StringGeneratorOptions))]
	public abstract class IdentifierGenerator : DataGenerator<string>
	{
		protected const string Digits = "0123456789";
		protected const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

		protected IdentifierGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected string Next(string characters, int count)
		{
			var text = new StringBuilder(count);
			for (int i = 0; i < count; i++)
			{
				text.Append(characters[Random.Next(0, characters.Length)]);
			}
			return text.ToString();
		}

		/// <summary>
		/// The Luhn check digit of the digits: from the right, every other digit (the rightmost
		/// first) doubled, less 9 when over 9; the digit that makes the sum a multiple of 10.
		/// </summary>
		protected static int LuhnCheckDigit(string digits)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				int digit = digits[digits.Length - 1 - i] - '0';
				if (i % 2 == 0)
				{
					digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
				}
				sum += digit;
			}
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// The EAN (GTIN) check digit: from the right the digits weigh 3, 1, 3...; the digit that
		/// makes the sum a multiple of 10.
		/// </summary>
		protected static int EanCheckDigit(string digits)
		{
			int sum = digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 0 ? 3 : 1)).Sum();
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// The modulus 11 check character (ISBN-10, ISSN): the digits weigh from their count plus one
		/// down to 2; the value that makes the sum a multiple of 11, X for 10.
		/// </summary>
		protected static char Modulus11CheckCharacter(string digits)
		{
			int sum = digits.Select((c, i) => (c - '0') * (digits.Length + 1 - i)).Sum();
			int check = (11 - sum % 11) % 11;
			return check == 10 ? 'X' : (char)('0' + check);
		}
	}
}
