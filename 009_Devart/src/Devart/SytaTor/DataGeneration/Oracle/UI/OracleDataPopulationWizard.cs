/*
 * Plugs an Oracle-specific options page into the shared data population wizard. The page's caption
 * comes from shared resources, and its description comes from the IDgUiHelper registered in the
 * presenter's container.
 */
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;
using OracleDataPopulationOptionsPage = Devart.SytaTor.DataGeneration.Oracle.Views.OracleDataPopulationOptionsPage;

namespace Devart.SytaTor.DataGeneration.Oracle.UI
{
	/// <summary>
	/// Implements <c>DataPopulationWizard</c> for Oracle.
	/// </summary>
	internal class OracleDataPopulationWizard : DataPopulationWizard
	{
		public OracleDataPopulationWizard(DataPopulationWizardPresenter presenter)
			: base(presenter)
		{
		}

		protected override void RegisterOptionsPage()
		{
			// The helper is resolved from the presenter's container on each call rather than kept
			// in a field.
			var dgUiHelper = presenter.Container.Resolve<IDgUiHelper>();

			RegisterPage(
				typeof(WizardPage<OracleDataPopulationOptionsPage, DataPopulationWizardPresenter>),
				"Options",
				DataGeneratorSR.WizardPageOptionsCaption,
				dgUiHelper.OptionsPageDescription);
		}
	}
}
