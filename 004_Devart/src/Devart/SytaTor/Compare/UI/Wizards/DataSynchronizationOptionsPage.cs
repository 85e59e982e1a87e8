/*
 * The data synchronization options page. The base page draws the options, and this page names the
 * option group controller it uses.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards
{
	/// <summary>
	/// The data synchronization's options.
	/// </summary>
	public class DataSynchronizationOptionsPage : DatabaseSynchronizationOptionsPage<DataComparisonObject>
	{
		public DataSynchronizationOptionsPage(IWizard wizard)
			: base(wizard)
		{
		}

		protected DataSynchronizationWizard SynchronizationWizard => (DataSynchronizationWizard)Wizard;

		/// <summary>
		/// The name the base page uses to find its option group controller.
		/// </summary>
		protected override string OptionGroupControllerName => "DataSynchronizationOptionGroupController";
	}
}
