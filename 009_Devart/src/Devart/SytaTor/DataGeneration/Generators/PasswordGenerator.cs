using System;
using System.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives passwords of a length from the options' least to their greatest: at least one
	/// upper-case letter, lower-case letter, digit and symbol each (as many of them as the length
	/// allows), the rest of any of them, in a shuffled order.
	/// </summary>
	[DgInfo(Name = "GeneratorNamePassword", Description = "GeneratorDescriptionPassword", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(PasswordGeneratorOptions))]
	[DgMatchPattern(Table = ".*", Column = ".*(password|passwd|pwd).*", MinLen = 8, Priority = 90)]
	public class PasswordGenerator : DataGenerator<string>
	{
		public PasswordGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			var passwordOptions = (PasswordGeneratorOptions)options;
			string symbols = string.IsNullOrEmpty(passwordOptions.Symbols) ? "#" : passwordOptions.Symbols;
			string[] sets = { "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz", "0123456789", symbols };
			string all = string.Concat(sets);
			int length = Random.Next(passwordOptions.MinStringLength, Math.Max(passwordOptions.MinStringLength, passwordOptions.MaxStringLenght) + 1);
			var password = new char[length];
			for (int i = 0; i < length; i++)
			{
				string set = i < sets.Length ? sets[i] : all;
				password[i] = set[Random.Next(0, set.Length)];
			}
			return new string(password.OrderBy(c => Random.NextDouble()).ToArray());
		}
	}
}
