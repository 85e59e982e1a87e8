using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

namespace Devart.SytaTor.Compare.UI.Wizards
{
	/// <summary>
	/// What becomes of the data synchronization script.
	/// </summary>
	public class DataSynchronizationOutputPage : DatabaseSynchronizationOutputPage<DataComparisonObject>
	{
		public DataSynchronizationOutputPage(IWizard wizard)
			: base(wizard)
		{
		}
	}
}
