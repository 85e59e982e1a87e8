using System;
using System.Collections;
using System.Collections.Generic;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Randomizers;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// The base of the generators of values of type T. GenerateNext gives a null in the
	/// proportion the options ask (INullableOptions, nullable columns only); otherwise, in the
	/// sequential mode (IValueDistributionSequential options in Sequential mode) the values go from
	/// the default one by TryGenerateNextSequential, starting again at the default once they
	/// overflow; in the random modes the boundary values come first, then random ones (seeded in
	/// RandomBySeed mode). In the unique mode (IUniqueableOptions) a value is never given twice: a
	/// generator that finds no new value fails with ThrowCollisionException.
	/// </summary>
	public abstract class DataGenerator<T> : IDataGenerator
	{
		private const int MaxCollisions = 1000;

		protected IGeneratorOptions options;
		private HashSet<T> uniqueValues;
		private Queue<T> boundaryValues;
		private bool started;
		private bool hasConstant;
		private T constant;

		protected DataGenerator(IGeneratorOptions options)
		{
			this.options = options;
			IncrementOptions = options as IIncrementOptions;
			Restart();
		}

		public IGeneratorOptions Options => options;

		public IIncrementOptions IncrementOptions { get; }

		protected bool IsUniqueMode
		{
			get
			{
				var uniqueable = options as IUniqueableOptions;
				return uniqueable != null && (uniqueable.Unique || uniqueable.IsAlwaysUnique);
			}
		}

		protected bool IsSequentialMode
		{
			get
			{
				var distribution = options as IValueDistributionOptions;
				return options is IValueDistributionSequential && distribution != null && distribution.ValueDistributionMode == ValueDistributionMode.Sequential;
			}
		}

		protected Randomizer Random { get; private set; }

		protected T LastGeneratedValue { get; private set; }

		public object GenerateNext(IDgContext context)
		{
			var nullable = options as INullableOptions;
			if (nullable != null && nullable.AllowNulls && (context?.Column == null || context.Column.Nullable) && Random.Next(0, 100) < nullable.NullProportion)
			{
				return DBNull.Value;
			}
			if (!started)
			{
				hasConstant = IsMinMaxEquivalent(out constant);
				boundaryValues = new Queue<T>();
				if (!hasConstant && !IsSequentialMode)
				{
					GenerateObligatoryBoundaryValues().ForEach(boundaryValues.Enqueue);
					GenerateSupplementalBoundaryValues().ForEach(boundaryValues.Enqueue);
				}
			}
			for (int collisions = 0; ; collisions++)
			{
				T value = GenerateValue(context);
				started = true;
				if (!IsUniqueMode || value == null || value is DBNull || uniqueValues.Add(value))
				{
					LastGeneratedValue = value;
					return value;
				}
				if (hasConstant || collisions >= MaxCollisions)
				{
					ThrowCollisionException();
				}
			}
		}

		/// <summary>
		/// Starts again: a new random source (the same sequence again for a seed), and no values given
		/// yet.
		/// </summary>
		public virtual void Reset()
		{
			Restart();
		}

		protected void ThrowCollisionException()
		{
			throw new InvalidOperationException(DataGenerationEngineSR.UniqueValuesExhausted);
		}

		protected virtual T GenerateNextRandom(IDgContext context)
		{
			throw new NotSupportedException();
		}

		private void Restart()
		{
			var distribution = options as IValueDistributionOptions;
			Random = distribution != null && distribution.ValueDistributionMode == ValueDistributionMode.RandomBySeed
				? new Randomizer(distribution.SeedValue)
				: new Randomizer();
			uniqueValues = new HashSet<T>(new ValueComparer());
			boundaryValues = null;
			started = false;
			LastGeneratedValue = default(T);
		}

		/// <summary>
		/// Whether the options' minimum and maximum are one value, given for every row.
		/// </summary>
		protected virtual bool IsMinMaxEquivalent(out T value)
		{
			var minMax = options as IMinMaxValueOptions;
			if (minMax != null && minMax.MinValue is T && Equals(minMax.MinValue, minMax.MaxValue))
			{
				value = (T)minMax.MinValue;
				return true;
			}
			value = default(T);
			return false;
		}

		/// <summary>
		/// The first value of the sequential mode: the options' minimum.
		/// </summary>
		protected virtual T GetDefaultSequentialValue()
		{
			var minMax = options as IMinMaxValueOptions;
			return minMax != null && minMax.MinValue is T ? (T)minMax.MinValue : default(T);
		}

		protected virtual T TryGenerateNextSequential()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Whether a sequential value has passed the options' maximum.
		/// </summary>
		protected virtual bool IsSequentialOverflowed(T newGeneratedValue)
		{
			var minMax = options as IMinMaxValueOptions;
			return minMax != null && minMax.MaxValue is T && Comparer<T>.Default.Compare(newGeneratedValue, (T)minMax.MaxValue) > 0;
		}

		/// <summary>
		/// The values the random modes give first.
		/// </summary>
		protected virtual List<T> GenerateObligatoryBoundaryValues()
		{
			return new List<T>();
		}

		/// <summary>
		/// The values the random modes give after the obligatory ones.
		/// </summary>
		protected virtual List<T> GenerateSupplementalBoundaryValues()
		{
			return new List<T>();
		}

		private T GenerateValue(IDgContext context)
		{
			if (hasConstant)
			{
				return constant;
			}
			if (IsSequentialMode)
			{
				if (!started)
				{
					return GetDefaultSequentialValue();
				}
				T next = TryGenerateNextSequential();
				if (IsSequentialOverflowed(next))
				{
					if (IsUniqueMode)
					{
						ThrowCollisionException();
					}
					return GetDefaultSequentialValue();
				}
				return next;
			}
			if (boundaryValues.Count > 0)
			{
				return boundaryValues.Dequeue();
			}
			return GenerateNextRandom(context);
		}

		/// <summary>
		/// Compares arrays (binary values) by their items, other values as they compare themselves.
		/// </summary>
		private class ValueComparer : IEqualityComparer<T>
		{
			public bool Equals(T x, T y)
			{
				return StructuralComparisons.StructuralEqualityComparer.Equals(x, y);
			}

			public int GetHashCode(T obj)
			{
				return StructuralComparisons.StructuralEqualityComparer.GetHashCode(obj);
			}
		}
	}
}
