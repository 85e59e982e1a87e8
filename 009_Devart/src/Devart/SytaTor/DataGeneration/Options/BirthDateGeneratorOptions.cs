using System;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of birth dates: the ages, in whole years as of today, of the people born then.
	/// </summary>
	[Serializable]
	public class BirthDateGeneratorOptions : GeneratorOptions, INullableOptions
	{
		public BirthDateGeneratorOptions()
		{
		}

		public BirthDateGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public int MinAge { get; set; } = 18;

		public int MaxAge { get; set; } = 65;

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column != null)
			{
				AllowNulls = column.Nullable;
			}
		}
	}
}
