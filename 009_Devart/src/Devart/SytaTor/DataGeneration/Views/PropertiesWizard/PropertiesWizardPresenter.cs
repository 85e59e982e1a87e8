namespace Devart.SytaTor.DataGeneration.Views.PropertiesWizard
{
	/// <summary>
	/// What the properties wizard's pages work through: the wizard, with its view model.
	/// </summary>
	public class PropertiesWizardPresenter
	{
		public PropertiesWizardPresenter(DataGeneration.PropertiesWizard wizard)
		{
			Wizard = wizard;
		}

		public DataGeneration.PropertiesWizard Wizard { get; }
	}
}
