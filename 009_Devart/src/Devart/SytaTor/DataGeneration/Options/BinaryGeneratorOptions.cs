using System;
using System.Xml.Serialization;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of random bytes: their least and greatest length. The greatest starts as the
	/// column's length, or as suggestedLenghtWhenToBig when the column allows more.
	/// </summary>
	[Serializable]
	public class BinaryGeneratorOptions : GeneratorOptions, INullableOptions, IUniqueableOptions, IValueDistributionOptions
	{
		protected int suggestedLenghtWhenToBig = 8000;
		private int maxAllowedLength;

		public BinaryGeneratorOptions()
		{
		}

		public BinaryGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public int MinLength { get; set; } = 1;

		public int MaxLength { get; set; }

		/// <summary>
		/// The column's length; int.MaxValue for a type without one (a LOB).
		/// </summary>
		[XmlIgnore]
		public virtual int MaxAllowedLength
		{
			get
			{
				return maxAllowedLength;
			}
			set
			{
				maxAllowedLength = value;
			}
		}

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public ValueDistributionMode ValueDistributionMode { get; set; }

		public int SeedValue { get; set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column == null)
			{
				return;
			}
			MaxAllowedLength = column.DataType.Length > 0 ? column.DataType.Length : int.MaxValue;
			if (MaxLength <= 0 || MaxLength > MaxAllowedLength)
			{
				MaxLength = Math.Min(MaxAllowedLength, suggestedLenghtWhenToBig);
			}
			MinLength = Math.Min(MinLength, MaxLength);
			AllowNulls = column.Nullable;
		}
	}
}
