using System;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of texts that match a regular expression; the expression starts as the column
	/// type's default.
	/// </summary>
	[Serializable]
	public class RegularExpressionGeneratorOptions : StringGeneratorOptions
	{
		public RegularExpressionGeneratorOptions()
		{
		}

		public RegularExpressionGeneratorOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		public string Expression { get; set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column != null && string.IsNullOrEmpty(Expression))
			{
				Expression = GetDefaultExpression(column.DataType);
			}
		}

		protected virtual string GetDefaultExpression(DgColumnType dbColumnType)
		{
			return @"[0-9A-Z]+";
		}
	}
}
