using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Controls;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison's source and target connections. As it is shown it shows the
	/// comparison's sides; as it is left, a side whose connection changed gets a new provider
	/// (CreateMetadataProvider).
	/// </summary>
	public class DataComparisonConnectionsPage : WizardPage
	{
		private readonly SourceTargetControl sourceTargetControl;

		/// <summary>
		/// The wizard's comparison.
		/// </summary>
		protected DataComparison dataComparison;

		public DataComparisonConnectionsPage(IWizard wizard)
			: base(wizard)
		{
			dataComparison = ((DataComparisonWizard)wizard).DataComparison;
			sourceTargetControl = CreateSourceTargetControl();
			sourceTargetControl.Dock = DockStyle.Fill;
			Controls.Add(sourceTargetControl);
		}

		public SourceTargetControl SourceTargetControl => sourceTargetControl;

		/// <summary>
		/// The kinds of sides offered: connections.
		/// </summary>
		protected virtual StorageTypes SupportedTypes => StorageTypes.Database;

		protected virtual SourceTargetControl CreateSourceTargetControl()
		{
			return new SourceTargetControl(SupportedTypes, ((DataComparisonWizard)Wizard).Container);
		}

		protected virtual IMetadataProvider CreateMetadataProvider(IDestination destination)
		{
			return null;
		}

		/// <summary>
		/// Shows the provider's side in the destination.
		/// </summary>
		protected virtual void UpdateMetadataProvider(IDestination destination, IMetadataProvider provider)
		{
		}

		/// <summary>
		/// Shows the sides the other way round (the target's rows go to the source).
		/// </summary>
		protected virtual void SetTargetToSourceDirection()
		{
		}

		protected override void LoadStateInternal(bool reload)
		{
			if (reload)
			{
				return;
			}
			LoadDestination(sourceTargetControl.SourceDestination, dataComparison.SourceProvider);
			LoadDestination(sourceTargetControl.TargetDestination, dataComparison.TargetProvider);
		}

		public override void SaveState()
		{
			if (sourceTargetControl.SourceDestination.NeedChangeProvider(dataComparison.SourceProvider))
			{
				dataComparison.SourceProvider = sourceTargetControl.SourceDestination.IsValid ? CreateMetadataProvider(sourceTargetControl.SourceDestination) : null;
			}
			if (sourceTargetControl.TargetDestination.NeedChangeProvider(dataComparison.TargetProvider))
			{
				dataComparison.TargetProvider = sourceTargetControl.TargetDestination.IsValid ? CreateMetadataProvider(sourceTargetControl.TargetDestination) : null;
			}
		}

		private void LoadDestination(IDestination destination, IMetadataProvider provider)
		{
			if (provider == null)
			{
				return;
			}
			destination.SetProperty(DestinationProperty.ServerType, provider.Type);
			UpdateMetadataProvider(destination, provider);
		}
	}
}
