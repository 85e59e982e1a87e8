using System;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A page's place in a wizard's sequence (SytaTorWizard.GetUISequenceStep). ShowOnStart,
	/// ShowOnNext and ShowOnBack: the page is shown without the wizard's say, as the wizard starts,
	/// going forward, going back. LastIterationOfBeforeLastBlockPage (ImportFilePage): the last page
	/// before the work, whose Next runs it. LastBlockPage (ImportProgressPage): the page shown while
	/// the work runs.
	/// </summary>
	[Flags]
	public enum UISequenceSteps
	{
		None = 0,
		ShowOnStart = 1,
		ShowOnNext = 2,
		ShowOnBack = 4,
		LastIterationOfBeforeLastBlockPage = 8,
		LastBlockPage = 16,
		ImportFilePage = LastIterationOfBeforeLastBlockPage,
		ImportProgressPage = LastBlockPage
	}
}
