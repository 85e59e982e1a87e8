using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Compare.UI.Wizards;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data synchronization wizard: the options, the output, the scripts run before and after,
	/// whose Synchronize button does the work. The pages are registered by the actions
	/// GetRegisterPagesActions gives, in order; UpdatePages has the pages after the current one
	/// chosen again (an option changed which apply).
	/// </summary>
	public abstract class DataSynchronizationWizard : DatabaseSynchronizationWizard<DataComparisonObject>
	{
		public const string OutputPageId = "PageDataSynchronizationOutput";
		public const string OptionsPageId = "PageDataSynchronizationOptions";
		public const string AdditionalScriptsPageId = "PageDataSynchronizationAdditionalScripts";

		protected DataSynchronizationWizard(IIocContainer container)
			: base(container)
		{
		}

		protected override string WizardCaption => CompareSR.DataSynchronizationWizardCaption;

		protected virtual Type OutputPage => typeof(DataSynchronizationOutputPage);

		protected virtual Type OptionsPage => typeof(DataSynchronizationOptionsPage);

		protected virtual Type AdditionalScriptsPage => typeof(DataSynchronizationAdditionalScriptsPage);

		public void UpdatePages()
		{
			ChangeSequence();
			SetButtonsState(WizardButtons.Next, true);
		}

		protected virtual List<Action> GetRegisterPagesActions()
		{
			return new List<Action>
			{
				() => RegisterPage(OptionsPage, OptionsPageId, CompareSR.SynchronizationOptionsPage_Caption, CompareSR.SynchronizationOptionsPage_Description, null),
				() => RegisterPage(OutputPage, OutputPageId, CompareSR.SynchronizationOutputPage_Caption, CompareSR.SynchronizationOutputPage_Description, null),
				() => RegisterPage(AdditionalScriptsPage, AdditionalScriptsPageId, CompareSR.DataSynchronizationAdditionalScriptsPage_Caption, CompareSR.DataSynchronizationAdditionalScriptsPage_Description, null)
			};
		}

		protected override void RegisterPages()
		{
			foreach (Action register in GetRegisterPagesActions())
			{
				register();
			}
		}

		protected override UISequenceSteps GetUISequenceStep(string pageId)
		{
			return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}
	}
}
