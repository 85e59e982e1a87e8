using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The class (an IDgPreviewFormatter) that shows the generator's values in the preview.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DgPreviewFormatterAttribute : Attribute
	{
		public DgPreviewFormatterAttribute(Type formatterType)
		{
			FormatterType = formatterType;
		}

		public Type FormatterType { get; }
	}
}
