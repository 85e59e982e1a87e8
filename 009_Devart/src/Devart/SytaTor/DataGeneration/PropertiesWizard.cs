using System;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.DataGeneration.Views.PropertiesWizard;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The data generator's properties: the connection and the schemas whose tables a document
	/// fills (ViewModel). The provider's wizard registers the connection page; Open closes the wizard
	/// with DialogResult OK.
	/// </summary>
	public class PropertiesWizard : SytaTorWizard, IPresenterHost
	{
		public PropertiesWizard(IIocContainer container)
			: base(container)
		{
			Presenter = new PropertiesWizardPresenter(this);
			ViewModel = new PropertiesWizardViewModel();
			Caption = DataGeneratorSR.PropertiesWizardCaption;
			actionText = DataGeneratorSR.WizardOpenButton;
		}

		public PropertiesWizardPresenter Presenter { get; }

		public PropertiesWizardViewModel ViewModel { get; }

		object IPresenterHost.Presenter => Presenter;

		protected override void RegisterPages()
		{
			RegisterConnectionPage();
		}

		protected virtual void RegisterConnectionPage()
		{
		}

		protected void RegisterPage(Type pageType, string id, string caption, string description)
		{
			RegisterPage(pageType, id, caption, description, null);
		}

		/// <summary>
		/// The pages are shown one after another.
		/// </summary>
		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}
	}
}
