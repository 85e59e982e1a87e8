using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of JSON texts made from a template (Expression).
	/// </summary>
	[Serializable]
	public class JSonGeneratorOptions : RegularExpressionGeneratorOptions
	{
		public JSonGeneratorOptions()
		{
		}

		public JSonGeneratorOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
		}
	}
}
