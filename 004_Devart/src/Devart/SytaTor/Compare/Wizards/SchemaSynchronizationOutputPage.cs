using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// What becomes of the schema synchronization script.
	/// </summary>
	public class SchemaSynchronizationOutputPage : DatabaseSynchronizationOutputPage<SchemaComparisonObject>
	{
		public SchemaSynchronizationOutputPage(IWizard wizard)
			: base(wizard)
		{
		}
	}
}
