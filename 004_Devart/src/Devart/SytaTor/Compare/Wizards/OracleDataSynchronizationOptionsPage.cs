/*
 * Options page that keeps its options under its own identifier and has the wizard update its pages
 * when one of two options changes.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.UI.Wizards;


namespace Devart.SytaTor.Compare.Wizards
{
	public class OracleDataSynchronizationOptionsPage : DataSynchronizationOptionsPage
	{
		public OracleDataSynchronizationOptionsPage(IWizard wizard)
			: base(wizard)
		{
			
		}

		protected override string OptionsId
		{
			get { return "OracleDataSynchronization"; }
		}

		protected override void OnOptionChanged(string name)
		{
			// Changes to any other option name do nothing here.
			if (name == "SynchronizeSequences" || name == "DisableDmlTriggers")
			    SynchronizationWizard.UpdatePages();
		}
	}
}
