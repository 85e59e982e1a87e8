using System;
using System.Xml.Serialization;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of texts: their least and greatest length (the greatest within what the column
	/// holds), the characters they are made of, nulls, uniqueness and seed. The text generators'
	/// options derive these.
	/// </summary>
	[Serializable]
	public class StringGeneratorOptions : GeneratorOptions, INullableOptions, IUniqueableOptions, IValueDistributionOptions
	{
		public StringGeneratorOptions()
		{
		}

		/// <summary>
		/// With a column the greatest length starts as the longest the column allows; a derived
		/// constructor may lower it afterwards, and Assign keeps what it set.
		/// </summary>
		public StringGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
			if (column != null)
			{
				MaxAllowedStringLength = GetMaxStringAllowedLenght(column);
				MaxStringLenght = MaxAllowedStringLength;
			}
		}

		public int MinStringLength { get; set; } = 1;

		public int MaxStringLenght { get; set; }

		[XmlIgnore]
		public int MaxAllowedStringLength { get; set; }

		public string Characters { get; set; } = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public ValueDistributionMode ValueDistributionMode { get; set; }

		public int SeedValue { get; set; }

		/// <summary>
		/// The greatest length is kept when the constructor or a document set it within the column's,
		/// else it becomes the column's; nulls are given only to a nullable column.
		/// </summary>
		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			if (column == null)
			{
				return;
			}
			MaxAllowedStringLength = GetMaxStringAllowedLenght(column);
			if (MaxStringLenght <= 0 || MaxStringLenght > MaxAllowedStringLength)
			{
				MaxStringLenght = MaxAllowedStringLength;
			}
			MinStringLength = Math.Min(MinStringLength, MaxStringLenght);
			AllowNulls = column.Nullable;
		}

		/// <summary>
		/// The column's length; 4000 for a type without one (a LOB).
		/// </summary>
		protected virtual int GetMaxStringAllowedLenght(DgColumn column)
		{
			return column.DataType.Length > 0 ? column.DataType.Length : 4000;
		}
	}
}
