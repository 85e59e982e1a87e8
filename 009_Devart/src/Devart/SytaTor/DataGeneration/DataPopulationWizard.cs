using System;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Populates a document's tables: where the rows go (the output page), the provider's options
	/// page (RegisterOptionsPage), then Populate runs the presenter's population and closes the wizard.
	/// </summary>
	public class DataPopulationWizard : SytaTorWizard, IPresenterHost
	{
		protected readonly DataPopulationWizardPresenter presenter;
		private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

		public DataPopulationWizard(DataPopulationWizardPresenter presenter)
			: base(presenter.Container)
		{
			this.presenter = presenter;
			presenter.Wizard = this;
			Caption = DataGeneratorSR.DataPopulationWizardCaption;
			actionText = DataGeneratorSR.WizardPopulateButton;
		}

		object IPresenterHost.Presenter => presenter;

		/// <summary>
		/// Set once the population ran to its end.
		/// </summary>
		public bool Populated { get; private set; }

		public override void Abort()
		{
			base.Abort();
			cancellation.Cancel();
		}

		protected override void RegisterPages()
		{
			RegisterPage(typeof(WizardPage<DataPopulationOutputPage, DataPopulationWizardPresenter>), "Output", DataGeneratorSR.WizardPageOutputCaption, DataGeneratorSR.WizardPageOutputDescription);
			RegisterOptionsPage();
		}

		protected virtual void RegisterOptionsPage()
		{
		}

		protected void RegisterPage(Type pageType, string id, string caption, string description)
		{
			RegisterPage(pageType, id, caption, description, null);
		}

		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}

		protected override void DoExecuteInternal()
		{
			presenter.Execute(cancellation.Token);
			Populated = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				cancellation.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
