using System.Drawing;
using Devart.Shell;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison wizard: the source and the target connections with the schema mapping,
	/// the options, then the objects' mapping. The derived wizard registers the pages; the rules
	/// are its controller's (resolved from the container). Its Compare button ends it with the
	/// comparison set up (DialogResult OK) and the controller's CompareOperations updated.
	/// </summary>
	public abstract class DataComparisonWizard : SytaTorWizard, IDataComparisonWizard
	{
		public const string ConnectionsPageId = "PageDataComparisonConnections";
		public const string OptionsPageId = "PageDataComparisonOptions";
		public const string MappingPageId = "PageComparisonMapping";

		protected DataComparisonWizard(IIocContainer container)
			: base(container)
		{
			Name = "DataComparisonWizard";
			Caption = CompareSR.DataComparisonWizardCaption;
			actionText = CompareSR.CompareButton;
			Size = new Size(720, 600);
			Controller = container.Resolve<DataComparisonWizardController>();
			Controller.WizardWindow = this;
		}

		public DataComparisonWizardController Controller { get; }

		public DataComparison DataComparison
		{
			get => Controller.DataComparison;
			set => Controller.DataComparison = value;
		}

		protected virtual bool AllowSaveToCommandLine => false;

		protected override UISequenceSteps GetUISequenceStep(string pageId)
		{
			if (pageId == ConnectionsPageId)
			{
				return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnBack;
			}
			return UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}

		protected override bool IsPageValid(string pageId)
		{
			return Controller.IsPageValid(pageId);
		}

		/// <summary>
		/// The comparison itself runs in its document: the wizard only tells what is to be done.
		/// </summary>
		protected override void DoExecuteInternal()
		{
			Controller.UpdateCompareChanges(DataComparison);
		}
	}
}
