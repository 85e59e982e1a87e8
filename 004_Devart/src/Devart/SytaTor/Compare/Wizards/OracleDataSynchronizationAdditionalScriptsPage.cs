/*
 * Wizard page that adds nothing to the base additional-scripts page; it only passes the wizard on
 * to it.
 */
using System.Data.Common;
using Devart.Shell;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.UI.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	public class OracleDataSynchronizationAdditionalScriptsPage : DataSynchronizationAdditionalScriptsPage
	{
		public OracleDataSynchronizationAdditionalScriptsPage(IWizard wizard)
			: base(wizard)
		{
			
		}
	}
}
