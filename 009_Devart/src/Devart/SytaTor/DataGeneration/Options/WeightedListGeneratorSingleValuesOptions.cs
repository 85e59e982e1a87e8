/*
 * Options of the single-value weighted list. The class only wires its constructors to
 * WeightedListGeneratorOptions and routes the default values through an overridable hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of a weighted list of single values.
	/// </summary>
	[Serializable]
	public class WeightedListGeneratorSingleValuesOptions : WeightedListGeneratorOptions
	{
		public WeightedListGeneratorSingleValuesOptions()
		{
		}

		public WeightedListGeneratorSingleValuesOptions(IIocContainer container)
			: base(container, null)
		{
		}

		/// <summary>
		/// A null settings gives a null container through the ?. operator.
		/// </summary>
		public WeightedListGeneratorSingleValuesOptions(DgColumn column, DgSettings settings)
			: base(settings?.Container, column)
		{
		}

		protected override IEnumerable<WeightedListItem> GetDefaultValues(DgColumnType columnType)
		{
			return GetWeightedListSingleValuesDefaults(columnType);
		}

		/// <summary>
		/// Empty unless a subclass overrides it to supply defaults for a column type.
		/// </summary>
		protected virtual IEnumerable<WeightedListItem> GetWeightedListSingleValuesDefaults(DgColumnType columnType)
		{
			return Enumerable.Empty<WeightedListItem>();
		}
	}
}
