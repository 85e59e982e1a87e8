using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// A wizard's page showing a TView control, given the wizard's presenter (the wizard is an
	/// IPresenterHost): the page's state goes to the presenter through the view's OnEnter and OnLeave.
	/// </summary>
	public class WizardPage<TView, TPresenter> : Devart.Shell.Wizards.WizardPage
		where TView : Control, IWizardPageView<TPresenter>, new()
	{
		public WizardPage(IWizard wizard)
			: base(wizard)
		{
			View = new TView { Dock = DockStyle.Fill };
			View.Presenter = (TPresenter)((IPresenterHost)wizard).Presenter;
			Controls.Add(View);
			VisibleChanged += (s, e) =>
			{
				if (Visible)
				{
					View.OnReady();
				}
			};
		}

		public TView View { get; }

		protected override bool CanContinue => View.CanContinue;

		protected override void LoadStateInternal(bool reload)
		{
			View.OnEnter();
		}

		public override void SaveState()
		{
			View.OnLeave();
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (!string.IsNullOrEmpty(View.HelpKeyword))
			{
				ServiceManager.Help.ShowHelpFromF1Keyword(View.HelpKeyword, this);
				hevent.Handled = true;
			}
			base.OnHelpRequested(hevent);
		}
	}
}
