using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison's source and target: each a connection or a snapshot file. As it is
	/// shown it shows the comparison's sides; as it is left, a side whose destination changed gets
	/// a new provider (CreateMetadataProvider).
	/// </summary>
	public class SchemaComparisonSourceTargetPage : WizardPage
	{
		private readonly SourceTargetControl sourceTargetControl;

		public SchemaComparisonSourceTargetPage(IWizard wizard)
			: base(wizard)
		{
			sourceTargetControl = CreateSourceTargetControl();
			sourceTargetControl.Dock = DockStyle.Fill;
			Controls.Add(sourceTargetControl);
		}

		public SourceTargetControl SourceTargetControl => sourceTargetControl;

		/// <summary>
		/// Whether a saved comparison can be opened from the page.
		/// </summary>
		protected virtual bool IsProjectsSupported => false;

		/// <summary>
		/// The kinds of sides offered.
		/// </summary>
		protected virtual StorageTypes SupportedTypes => StorageTypes.Database | StorageTypes.Snapshot;

		protected SchemaComparisonWizard ComparisonWizard => (SchemaComparisonWizard)Wizard;

		protected virtual SourceTargetControl CreateSourceTargetControl()
		{
			return new SourceTargetControl(SupportedTypes, ComparisonWizard.Container);
		}

		/// <summary>
		/// The provider reading the side the destination names; null when the base knows none.
		/// </summary>
		protected virtual IMetadataProvider CreateMetadataProvider(IDestination destination)
		{
			return null;
		}

		/// <summary>
		/// Shows the provider's side in the destination (whose type is already the provider's).
		/// </summary>
		protected virtual void UpdateMetadataProvider(StorageTypes type, IDestination destination, IMetadataProvider provider)
		{
		}

		protected override void LoadStateInternal(bool reload)
		{
			if (reload)
			{
				return;
			}
			ISchemaComparison comparison = ComparisonWizard.SchemaComparison;
			LoadDestination(sourceTargetControl.SourceDestination, comparison.SourceProvider);
			LoadDestination(sourceTargetControl.TargetDestination, comparison.TargetProvider);
		}

		public override void SaveState()
		{
			ISchemaComparison comparison = ComparisonWizard.SchemaComparison;
			if (sourceTargetControl.SourceDestination.NeedChangeProvider(comparison.SourceProvider))
			{
				comparison.SourceProvider = sourceTargetControl.SourceDestination.IsValid ? CreateMetadataProvider(sourceTargetControl.SourceDestination) : null;
			}
			if (sourceTargetControl.TargetDestination.NeedChangeProvider(comparison.TargetProvider))
			{
				comparison.TargetProvider = sourceTargetControl.TargetDestination.IsValid ? CreateMetadataProvider(sourceTargetControl.TargetDestination) : null;
			}
		}

		private void LoadDestination(IDestination destination, IMetadataProvider provider)
		{
			if (provider == null)
			{
				return;
			}
			destination.SetProperty(DestinationProperty.ServerType, provider.Type);
			UpdateMetadataProvider(destination.Type, destination, provider);
		}
	}
}
