using System;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of one value given to every row (UserDefinedConstant), which starts as the column
	/// type's default constant; a null constant gives nulls.
	/// </summary>
	[Serializable]
	public class ConstantGeneratorOptions : GeneratorOptions, INullableOptions
	{
		public ConstantGeneratorOptions()
		{
		}

		public ConstantGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public object UserDefinedConstant { get; set; }

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (UserDefinedConstant == null)
			{
				UserDefinedConstant = GetDefaultUserDefinedConstant();
			}
		}

		protected virtual object GetDefaultUserDefinedConstant()
		{
			return null;
		}
	}
}
