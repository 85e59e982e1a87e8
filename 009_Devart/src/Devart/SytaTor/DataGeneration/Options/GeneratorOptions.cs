using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The base of generators' options. Options are made for a column in one of two forms,
	/// (container, column) or (column, settings), and then given the column's values by Assign.
	/// The container and the column type are not written to the document; whoever reads the
	/// options back sets them again.
	/// </summary>
	[Serializable]
	public abstract class GeneratorOptions : IGeneratorOptions
	{
		protected GeneratorOptions()
		{
		}

		protected GeneratorOptions(IIocContainer container, DgColumn column)
		{
			Container = container;
			ColumnType = column?.DataType;
		}

		[XmlIgnore]
		public IIocContainer Container { get; set; }

		[XmlIgnore]
		public DgColumnType ColumnType { get; set; }

		/// <summary>
		/// Takes the column's type and limits; the settings give the container when the options have
		/// none.
		/// </summary>
		public virtual void Assign(DgColumn column, DgSettings settings)
		{
			ColumnType = column?.DataType;
			if (Container == null)
			{
				Container = settings?.Container;
			}
		}

		/// <summary>
		/// The errors of the options; empty when they are valid.
		/// </summary>
		public List<ValidationResult> Validate()
		{
			return GetValidateResults() ?? new List<ValidationResult>();
		}

		protected virtual List<ValidationResult> GetValidateResults()
		{
			return new List<ValidationResult>();
		}

		/// <summary>
		/// The checks of the minimum and maximum values (IMinMaxValueOptions) compared as T: the
		/// minimum not over the maximum, both within the allowed ones.
		/// </summary>
		protected List<ValidationResult> GetValidateMinMax<T>()
		{
			var results = new List<ValidationResult>();
			var minMax = this as IMinMaxValueOptions;
			if (minMax == null || !(minMax.MinValue is T) || !(minMax.MaxValue is T))
			{
				return results;
			}
			var comparer = Comparer<T>.Default;
			T min = (T)minMax.MinValue;
			T max = (T)minMax.MaxValue;
			if (comparer.Compare(min, max) > 0)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinLessOrEqualToMax));
			}
			if (minMax.MinAllowedValue is T && comparer.Compare(min, (T)minMax.MinAllowedValue) < 0)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMinCannotBeLessThanMinAllowed));
			}
			if (minMax.MaxAllowedValue is T && comparer.Compare(max, (T)minMax.MaxAllowedValue) > 0)
			{
				results.Add(ValidationResult.CreateError(DataGeneratorSR.ValidationMaxCannotBeMoreThanMaxAllowed));
			}
			return results;
		}
	}
}
