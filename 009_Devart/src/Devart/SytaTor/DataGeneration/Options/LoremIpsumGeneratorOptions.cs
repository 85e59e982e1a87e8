using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of lorem ipsum texts. A column longer than suggestedLengthWhenToBig gets texts of
	/// that length; a LOB (a type without a length) gets texts up to blobMaxLength.
	/// </summary>
	[Serializable]
	public class LoremIpsumGeneratorOptions : StringGeneratorOptions
	{
		protected static int suggestedLengthWhenToBig = 4000;
		protected static int blobMaxLength = 4000;

		public LoremIpsumGeneratorOptions()
		{
		}

		public LoremIpsumGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			if (column.DataType.Length <= 0)
			{
				return blobMaxLength;
			}
			return Math.Min(column.DataType.Length, suggestedLengthWhenToBig);
		}
	}
}
