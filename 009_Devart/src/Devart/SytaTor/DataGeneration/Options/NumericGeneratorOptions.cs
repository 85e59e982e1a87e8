using System;
using System.Globalization;
using System.Xml.Serialization;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of numbers of type T: their range within the limits of the column's precision
	/// and scale, the increment of the sequential mode, nulls, uniqueness and distribution.
	/// </summary>
	[Serializable]
	public abstract class NumericGeneratorOptions<T> : GeneratorOptions, INullableOptions, IUniqueableOptions, IValueDistributionOptions,
		IValueDistributionSequential, IIncrementOptions, IMinMaxValueOptions, IPrecisionScaleOptions
	{
		protected int precision;

		protected NumericGeneratorOptions()
		{
		}

		protected NumericGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public T MinValue { get; set; }

		public T MaxValue { get; set; }

		/// <summary>
		/// The starting range: the numbers of the precision and scale, within the allowed ones.
		/// </summary>
		public virtual T DefaultMinValue => ToValue(Math.Max(ToDecimal(MinAllowedValue), MathHelper.GetMinDecimal(Unsigned, Precision, Scale)));

		public virtual T DefaultMaxValue => ToValue(Math.Min(ToDecimal(MaxAllowedValue), MathHelper.GetMaxDecimal(Precision, Scale)));

		[XmlIgnore]
		public virtual T MinAllowedValue => ToValue(MathHelper.GetMinDecimal(Unsigned, Precision, Scale));

		[XmlIgnore]
		public virtual T MaxAllowedValue => ToValue(MathHelper.GetMaxDecimal(Precision, Scale));

		public bool Unsigned { get; set; }

		public virtual int Precision
		{
			get
			{
				return precision;
			}
			set
			{
				precision = value;
			}
		}

		public virtual int Scale { get; set; }

		public object Increment { get; set; } = ToValue(1);

		[XmlIgnore]
		public object MinIncrement => MinAllowedValue;

		[XmlIgnore]
		public object MaxIncrement => MaxAllowedValue;

		public bool AllowNulls { get; set; }

		public int NullProportion { get; set; } = 10;

		public bool Unique { get; set; }

		public bool IsAlwaysUnique { get; set; }

		public ValueDistributionMode ValueDistributionMode { get; set; }

		public int SeedValue { get; set; }

		object IMinMaxValueOptions.MinValue
		{
			get
			{
				return MinValue;
			}
			set
			{
				MinValue = ToValue(value);
			}
		}

		object IMinMaxValueOptions.MaxValue
		{
			get
			{
				return MaxValue;
			}
			set
			{
				MaxValue = ToValue(value);
			}
		}

		object IMinMaxValueOptions.MinAllowedValue => MinAllowedValue;

		object IMinMaxValueOptions.MaxAllowedValue => MaxAllowedValue;

		/// <summary>
		/// The range becomes the column's default one unless it is set already and valid for the
		/// column (options read back from a document keep theirs).
		/// </summary>
		public override void Assign(DgColumn column, DgSettings settings)
		{
			base.Assign(column, settings);
			var comparer = System.Collections.Generic.Comparer<T>.Default;
			bool unset = comparer.Compare(MinValue, default(T)) == 0 && comparer.Compare(MaxValue, default(T)) == 0;
			if (unset || comparer.Compare(MinValue, MaxValue) > 0 || comparer.Compare(MinValue, MinAllowedValue) < 0 || comparer.Compare(MaxValue, MaxAllowedValue) > 0)
			{
				MinValue = DefaultMinValue;
				MaxValue = DefaultMaxValue;
			}
		}

		protected override System.Collections.Generic.List<ValidationResult> GetValidateResults()
		{
			return GetValidateMinMax<T>();
		}

		protected static T ToValue(object value)
		{
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		private static decimal ToDecimal(T value)
		{
			return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
		}
	}
}
