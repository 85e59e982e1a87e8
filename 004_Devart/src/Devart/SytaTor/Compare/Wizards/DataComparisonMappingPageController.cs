using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The objects the data comparison's mapping page lists: the pairs of tables and views the
	/// comparison found on both sides, each named (with its owner where the provider asks so).
	/// </summary>
	public class DataComparisonMappingPageController
	{
		public DataComparisonMappingPageController(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// Whether an object is named with its owner.
		/// </summary>
		protected virtual bool NeedGenerateObjectsFullName => false;

		public IList<DataComparisonObject> GetMappedObjects(DataComparison dataComparison)
		{
			if (dataComparison.Result == null)
			{
				return new List<DataComparisonObject>();
			}
			return dataComparison.Result.ComparisonObjects.OfType<DataComparisonObject>().ToList();
		}

		public string GetObjectName(ComparedObject comparedObject)
		{
			if (comparedObject == null)
			{
				return string.Empty;
			}
			return NeedGenerateObjectsFullName ? comparedObject.FullName : comparedObject.Name;
		}
	}
}
