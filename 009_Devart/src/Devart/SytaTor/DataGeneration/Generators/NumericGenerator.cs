using System;
using System.Collections.Generic;
using System.Globalization;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Randomizers;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Numbers of type T from NumericGeneratorOptions&lt;T&gt;, reckoned as decimals: random ones
	/// with the options' scale of digits after the point, spread evenly from the minimum to the
	/// maximum; sequential ones by the increment from the minimum (from the maximum for a negative
	/// increment). The minimum and the maximum come first, then zero when it lies between them.
	/// </summary>
	public abstract class NumericGenerator<T> : DataGenerator<T>
	{
		private readonly NumericGeneratorOptions<T> numericOptions;
		private UniqueRandom<decimal> uniqueUnits;

		protected NumericGenerator(IGeneratorOptions options)
			: base(options)
		{
			numericOptions = (NumericGeneratorOptions<T>)options;
		}

		private decimal MinValue => ToDecimal(numericOptions.MinValue);

		private decimal MaxValue => ToDecimal(numericOptions.MaxValue);

		private decimal Increment => Convert.ToDecimal(numericOptions.Increment, CultureInfo.InvariantCulture);

		protected override T GenerateNextRandom(IDgContext context)
		{
			decimal min = MinValue;
			decimal max = MaxValue;
			decimal factor = MathHelper.Pow10(Math.Max(0, Math.Min(numericOptions.Scale, 28)));
			// The values are whole numbers of units of the scale's last digit, so that each value
			// of the scale is as likely, the bounds included (and, in the unique mode, each is drawn
			// once); ranges too wide for that are drawn as they are.
			if (Math.Max(Math.Abs(min), Math.Abs(max)) < decimal.MaxValue / factor / 10)
			{
				decimal low = Math.Ceiling(min * factor);
				decimal high = Math.Floor(max * factor);
				if (low > high)
				{
					return numericOptions.MinValue;
				}
				if (!IsUniqueMode)
				{
					return ToValue(Random.NextWhole(low, high) / factor);
				}
				if (uniqueUnits == null)
				{
					uniqueUnits = new UniqueRandom<decimal>(Random, low, high);
				}
				if (!uniqueUnits.CanGenerateNext)
				{
					ThrowCollisionException();
				}
				return ToValue(uniqueUnits.Next() / factor);
			}
			return Random.Next(numericOptions.MinValue, numericOptions.MaxValue);
		}

		public override void Reset()
		{
			base.Reset();
			uniqueUnits = null;
		}

		protected override T GetDefaultSequentialValue()
		{
			return Increment >= 0 ? numericOptions.MinValue : numericOptions.MaxValue;
		}

		protected override T TryGenerateNextSequential()
		{
			return ToValue(ToDecimal(LastGeneratedValue) + Increment);
		}

		protected override bool IsSequentialOverflowed(T newGeneratedValue)
		{
			decimal value = ToDecimal(newGeneratedValue);
			return Increment >= 0 ? value > MaxValue : value < MinValue;
		}

		protected override List<T> GenerateObligatoryBoundaryValues()
		{
			var values = new List<T> { numericOptions.MinValue };
			if (MaxValue != MinValue)
			{
				values.Add(numericOptions.MaxValue);
			}
			return values;
		}

		protected override List<T> GenerateSupplementalBoundaryValues()
		{
			var values = new List<T>();
			if (MinValue < 0 && MaxValue > 0)
			{
				values.Add(ToValue(0m));
			}
			return values;
		}

		private static decimal ToDecimal(T value)
		{
			return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
		}

		private static T ToValue(decimal value)
		{
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
