using System.Windows.Forms;
using Devart.Shell.Controls;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.SchemaTools;

namespace Devart.SytaTor.DataGeneration.Oracle.Views
{
	/// <summary>
	/// The population's yes/no options (OracleDataSynchronizationOptions), each checked as the
	/// presenter's options hold it; leaving the page gives them the boxes checked.
	/// </summary>
	internal class OracleDataPopulationOptionsPage : ScalableControl, IWizardPageView<DataPopulationWizardPresenter>
	{
		private readonly DdlOptionsEditor edOptions = new DdlOptionsEditor { Name = "edOptions", Dock = DockStyle.Fill };

		public OracleDataPopulationOptionsPage()
		{
			Name = "OptionsPage";
			Controls.Add(edOptions);
		}

		public DataPopulationWizardPresenter Presenter { get; set; }

		public string HelpKeyword => DbHelpKeywords.DataGenerationPopulationOptionsPage;

		public bool CanContinue => true;

		public void OnEnter()
		{
			edOptions.LoadFrom(Presenter.Options);
		}

		public void OnLeave()
		{
			edOptions.SaveTo();
		}

		public void OnReady()
		{
		}
	}
}
