using System;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The data comparison wizard a comparison document shows: it sets the comparison's sides,
	/// mapping and options. Execute shows it as a dialog; DialogResult OK means the user finished
	/// it, and the controller's CompareOperations tell what is to be done again.
	/// </summary>
	public interface IDataComparisonWizard : IWizard, IDisposable
	{
		DataComparison DataComparison { get; set; }

		DataComparisonWizardController Controller { get; }

		DialogResult DialogResult { get; }
	}
}
