using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison wizard's services (registered in the provider's comparison container).
	/// </summary>
	public class SchemaComparisonWizardController
	{
		public SchemaComparisonWizardController(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }
	}
}
