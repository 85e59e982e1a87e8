/*
 * Produces TimeSpan values for INTERVAL DAY TO SECOND columns, either randomly or as a sequence.
 * The constructor reads the option interfaces once and derives what each mode needs: in unique
 * mode an integer key range for a UniqueRandom, and otherwise a millisecond span.
 * GenerateRandomValue turns a drawn key or offset back into a TimeSpan, copying from minValue any
 * part the flags don't randomize. Sequential mode starts at minValue, adds the increment each step
 * and stops past maxValue. GetRandomizedFraction supplies milliseconds to both the random and the
 * sequential path.
 */
using Devart.SytaTor.DataGeneration.Extentions;
using Devart.SytaTor.DataGeneration.GeneralGenerator;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle;
using Devart.SytaTor.DataGeneration.Oracle.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.Views;
using Devart.SytaTor.DataGeneration.Randomizers;
using Devart.SytaTor.Oracle;
using System;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.DataGeneration.Generators.Oracle
{
	/// <summary>
	/// Represents the oracle interval day to second generator.
	/// </summary>
	/// <example>29 14:23:58.254787</example>
	[DgInfo(
		Name = nameof(OracleDataGeneratorSR.GeneratorNameIntervalDS),
		Description = nameof(OracleDataGeneratorSR.GeneratorDescriptionIntervalDS),
		ResourceSource = typeof(OracleDataGeneratorSR), IsBaseGenerator = true)]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgOptionsType(typeof(DSIntervalGeneratorOptions))]
	[DgPreviewFormatter(typeof(OracleIntervalPreviewFormatter))]
	[DgOptionView(typeof(DSIntervalGeneratorView), ViewModelType = typeof(DSIntervalGeneratorViewModel))]
	[DgMatchPattern(Table = ".*", Column = ".*", Priority = 1)]
	[Guid("FD82C3C9-A359-470E-A7D1-791F2BC06293")]
	public class OracleDSIntervalGenerator : DataGenerator<object>
	{
		#region Varible

		private TimeSpan minValue;
		private TimeSpan maxValue;
		/// <summary>
		/// Created on the first unique-mode draw and then kept, so later draws come from the same
		/// key pool.
		/// </summary>
		private UniqueRandom<long> timeRandom;
		/// <summary>
		/// Unique-mode key bounds. Their unit depends on the flags: steps of ticksPerFlexStep,
		/// packed day and fraction, plain days, or the fraction alone.
		/// </summary>
		private long minValueTicks;
		private long maxValueTicks;
		private long rangeMilliseconds;

		private long ticksPerFlexStep;
		private long fractionMuliplier;
		private int fractionDigits;
		private TimeSpan increment;

		#endregion Varible

		#region Properties

		/// <summary>
		/// The day to second interval options.
		/// </summary>
		protected IDSIntervalOptions dsIntervalOptions;

		/// <summary>
		/// The increment options.
		/// </summary>
		protected IIncrementOptions incrementOptions;

		/// <summary>
		/// The precision and scale options
		/// </summary>
		protected IPrecisionScaleOptions precisionScaleOptions;

		/// <summary>
		/// The minimum and maximum value options.
		/// </summary>
		protected IMinMaxValueOptions minMaxValueOptions;

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OracleDSIntervalGenerator"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		public OracleDSIntervalGenerator(IGeneratorOptions options)
			: base(options)
		{
			dsIntervalOptions = this.Options as IDSIntervalOptions;
			incrementOptions = this.Options as IIncrementOptions;
			precisionScaleOptions = this.Options as IPrecisionScaleOptions;
			minMaxValueOptions = this.Options as IMinMaxValueOptions;

			// Capped at 3 because the fraction becomes TimeSpan milliseconds. It is 0 when there
			// are no precision-scale options or fractions are not randomized. Scale 6 gives 3
			// digits and a multiplier of 1000.
			fractionDigits = precisionScaleOptions != null && dsIntervalOptions.IsRandomizeFraction ? ((precisionScaleOptions.Scale > 3) ? 3 : precisionScaleOptions.Scale) : 0;
			fractionMuliplier = (long)Math.Pow(10, fractionDigits);

			minValue = (TimeSpan)minMaxValueOptions.MinValue;
			maxValue = (TimeSpan)minMaxValueOptions.MaxValue;
			increment = (TimeSpan)this.IncrementOptions.Increment;

			if (IsUniqueMode)
			{
				if (dsIntervalOptions.IsRandomizeTime)
				{
					// TimeSpan has 10^7 ticks per second, so 3 digits give 10^4-tick (1 ms) steps
					// and 0 digits give 1 s steps. Each key is then one distinct value at the kept
					// resolution.
					ticksPerFlexStep = (long)Math.Pow(10, 7 - fractionDigits);
					minValueTicks = minValue.Ticks / ticksPerFlexStep;
					maxValueTicks = maxValue.Ticks / ticksPerFlexStep;
				}
				else
				{
					ticksPerFlexStep = 0;
					if (dsIntervalOptions.IsRandomizeDay)
					{
						if (dsIntervalOptions.IsRandomizeFraction)
						{

							// Packs day and fraction into one key with a shared sign. Day 5,
							// fraction 250 and multiplier 1000 give 5250; day -2 and fraction 300
							// give -2300.
							minValueTicks = dsIntervalOptions.MinDay >= 0 ? (dsIntervalOptions.MinDay * fractionMuliplier) + (int)dsIntervalOptions.MinFraction : dsIntervalOptions.MinDay * fractionMuliplier - (int)dsIntervalOptions.MinFraction;
							maxValueTicks = dsIntervalOptions.MaxDay >= 0 ? (dsIntervalOptions.MaxDay * fractionMuliplier) + (int)dsIntervalOptions.MaxFraction : dsIntervalOptions.MaxDay * fractionMuliplier - (int)dsIntervalOptions.MaxFraction;
						}
						else
						{
							minValueTicks = (long)dsIntervalOptions.MinDay;
							maxValueTicks = (long)dsIntervalOptions.MaxDay;
						}
					}
					else
					{
						if (dsIntervalOptions.IsRandomizeFraction)
						{
							minValueTicks = dsIntervalOptions.MinDay >= 0 ? (long)dsIntervalOptions.MinFraction : -(long)dsIntervalOptions.MinFraction;
							maxValueTicks = dsIntervalOptions.MinDay >= 0 ? (long)dsIntervalOptions.MaxFraction : -(long)dsIntervalOptions.MaxFraction;
						}
						else
						{
							// Nothing varies, so the range is 0..0 and GenerateRandomValue leaves
							// the result at minValue.
							minValueTicks = 0;
							maxValueTicks = 0;
						}
					}
				}
			}
			else
			{
				rangeMilliseconds = (long)(maxValue - minValue).TotalMilliseconds;
			}
		}

		#endregion Constructors

		#region Methods

		private object GenerateRandomValue(IDgContext context)
		{
			TimeSpan result = this.minValue;

			if (IsUniqueMode)
			{
				if (timeRandom == null)
				{
					this.timeRandom = new UniqueRandom<long>(Random, minValueTicks, maxValueTicks);
				}

				// When the key pool is spent, ThrowCollisionException is called instead of
				// drawing.
				if (!timeRandom.CanGenerateNext)
				{
					this.ThrowCollisionException();
				}
			}

			if (IsUniqueMode)
			{
				long number = timeRandom.Next();
				if (dsIntervalOptions.IsRandomizeTime)
				{
					result = new TimeSpan(number * ticksPerFlexStep);
				}
				else
				{
					if (dsIntervalOptions.IsRandomizeDay)
					{
						if (dsIntervalOptions.IsRandomizeFraction)
						{
							// Unpacks the key: 5250 / 1000 = 5.25 gives 5 days, and (5.25 - 5) *
							// 1000 = 250 ms. A key of -2300 gives -2 days and -300 ms.
							var fraction = (double)number / fractionMuliplier;
							double truncated = (double)Math.Truncate(fraction);
							double milliseconds = (fraction - truncated) * fractionMuliplier;

							// The time parts of a negative minValue are negative. For a
							// non-negative key they are negated so they share the sign of the day
							// count.
							if (number < 0 || this.minValue.Days >= 0)
							{
								result = new TimeSpan((int)truncated, minValue.Hours, minValue.Minutes, minValue.Seconds, (int)milliseconds);
							}
							else
							{
								result = new TimeSpan((int)truncated, -minValue.Hours, -minValue.Minutes, -minValue.Seconds, (int)milliseconds);
							}
						}
						else
						{
							result = new TimeSpan((int)number, this.minValue.Hours, this.minValue.Minutes, this.minValue.Seconds, this.minValue.Milliseconds);
						}
					}
					else
					{
						if (dsIntervalOptions.IsRandomizeFraction)
						{
							result = new TimeSpan(this.minValue.Days, minValue.Hours, minValue.Minutes, minValue.Seconds, (int)number);
						}
					}
				}
			}
			else
			{
				// Draws a millisecond offset between 0 and rangeMilliseconds by shifting both
				// bounds up by a large constant and subtracting it again. Multiplying by 10000
				// then converts the offset to ticks.
				var number = Random.Next<long>(1000000000000000, 1000000000000000 + this.rangeMilliseconds) - 1000000000000000;
				TimeSpan randomTicks = new TimeSpan(number * 10000);
				randomTicks += this.minValue;

				// Each part comes from the draw only when its flag is set. With min 1.02:00:00, a
				// draw of 2.13:45:10 and only IsRandomizeDay set, the result is 2.02:00:00.
				int days = dsIntervalOptions.IsRandomizeDay ? randomTicks.Days : this.minValue.Days;
				int hours = dsIntervalOptions.IsRandomizeTime ? randomTicks.Hours : this.minValue.Hours;
				int minutes = dsIntervalOptions.IsRandomizeTime ? randomTicks.Minutes : this.minValue.Minutes;
				int seconds = dsIntervalOptions.IsRandomizeTime ? randomTicks.Seconds : this.minValue.Seconds;

				if (dsIntervalOptions.IsRandomizeFraction)
				{
					// Milliseconds take the sign of the day count, since the TimeSpan constructor
					// adds signed parts. For example, -2 days with zero time plus +300 ms would
					// give -1.23:59:59.700.
					number = days >= 0 ? GetRandomizedFraction() : -GetRandomizedFraction();
				}
				else
				{
					number = days >= 0 ? Math.Abs(this.minValue.Milliseconds) : -Math.Abs(this.minValue.Milliseconds);
				}

				result = new TimeSpan(days, hours, minutes, seconds, (int)number);
			}

			// A mixed result can fall outside the range, for example a drawn day combined with
			// minValue's time. Such a result is replaced by minValue.
			return result.IsBetween(this.minValue, this.maxValue) ? result : this.minValue;
		}

		#endregion Methods

		#region Inherited Methods

		protected override object GenerateNextRandom(IDgContext context)
		{
			return GenerateRandomValue(context);
		}

		/// <summary>
		/// Returns milliseconds whose leading digits follow the kept scale. One digit gives a 0–9
		/// draw times 100 (7 gives 700 ms), two digits give a draw times 10, and three digits give
		/// a draw up to MaxAllowedFraction.
		/// </summary>
		protected int GetRandomizedFraction()
		{
			int result;
			// Zero digits give no fraction.
			if (fractionDigits == 0)
			{
				result = 0;
			}
			else if (fractionDigits == 1)
			{
				result = Random.Next(0, 10) * 100;
			}
			else
			{
				if (fractionDigits == 2)
				{
					result = Random.Next(0, 100) * 10;
				}
				else
				{
					result = (int)Random.Next<decimal>(0, dsIntervalOptions.MaxAllowedFraction);
				}
			}
			return result;
		}

		/// <summary>
		/// Tries to generate the next sequential value.
		/// </summary>
		/// <returns>Generated sequential value.</returns>
		protected override object TryGenerateNextSequential()
		{
			// When fractions are randomized, the stepped value is passed through SetMilliseconds
			// with a fresh fraction.
			var result = (TimeSpan)LastGeneratedValue + this.increment;

			if (dsIntervalOptions.IsRandomizeFraction)
			{
				result = result.SetMilliseconds(GetRandomizedFraction());
			}
			return result;
		}

		/// <summary>
		/// Gets default sequential value.
		/// </summary>
		/// <returns>Default value.</returns>
		protected override object GetDefaultSequentialValue()
		{
			return this.minValue;
		}

		/// <summary>
		/// Determines whether sequential has exceeded.
		/// </summary>
		/// <param name="newGeneratedValue">New generated value.</param>
		/// <returns>
		///   <c>true</c> if sequential has exceeded; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsSequentialOverflowed(object newGeneratedValue)
		{
			// The sequence ends at the first value strictly greater than maxValue.
			return ((TimeSpan)newGeneratedValue) > this.maxValue;
		}

		#endregion Inherited Methods
	}
}
