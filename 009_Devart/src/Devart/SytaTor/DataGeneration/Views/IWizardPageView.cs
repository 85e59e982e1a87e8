namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The control of a wizard page (hosted by WizardPage&lt;TView, TPresenter&gt;) that works through
	/// its wizard's presenter: OnEnter as the page is shown, OnReady once it is, OnLeave as it is left
	/// forward; the wizard goes on while CanContinue holds.
	/// </summary>
	public interface IWizardPageView<TPresenter>
	{
		TPresenter Presenter { get; set; }

		string HelpKeyword { get; }

		bool CanContinue { get; }

		void OnEnter();

		void OnLeave();

		void OnReady();
	}
}
