using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison's table mapping services (registered in the provider's comparison
	/// container).
	/// </summary>
	public class SchemaComparisonTableMappingPageController
	{
		public SchemaComparisonTableMappingPageController(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }
	}
}
