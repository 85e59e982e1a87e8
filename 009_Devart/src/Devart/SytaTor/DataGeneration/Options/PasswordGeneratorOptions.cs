using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of passwords: from 8 to 16 characters (within the column's length), with at least
	/// one upper-case letter, lower-case letter, digit and Symbols character each.
	/// </summary>
	[Serializable]
	public class PasswordGeneratorOptions : StringGeneratorOptions
	{
		public PasswordGeneratorOptions()
		{
		}

		public PasswordGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
			MinStringLength = 8;
			MaxStringLenght = Math.Min(16, MaxStringLenght);
		}

		public string Symbols { get; set; } = "!#$%&*+-=?@_";
	}
}
