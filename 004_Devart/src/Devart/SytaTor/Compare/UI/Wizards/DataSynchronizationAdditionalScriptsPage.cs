/*
 * A wizard page with two editors, one for the script to run before the data synchronization and
 * one for the script to run after it. It loads both from the wizard's ScriptBefore and ScriptAfter
 * and writes them back on SaveState.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards
{
	/// <summary>
	/// The scripts run before and after the synchronization's (written around it in the script).
	/// </summary>
	public class DataSynchronizationAdditionalScriptsPage : WizardPage
	{
		/// <summary>
		/// AcceptsReturn makes Enter add a line instead of pressing the wizard's default button.
		/// </summary>
		private readonly TextBox edBefore = new TextBox { Name = "edBefore", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false };
		private readonly TextBox edAfter = new TextBox { Name = "edAfter", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false };

		public DataSynchronizationAdditionalScriptsPage(IWizard wizard)
			: base(wizard)
		{
			// Two auto-sized label rows and two 50 percent editor rows, so the editors split the
			// height evenly.
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
			layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			layout.Controls.Add(new Label { Text = CompareSR.DataSynchronizationAdditionalScriptsPage_Before, AutoSize = true }, 0, 0);
			layout.Controls.Add(edBefore, 0, 1);
			layout.Controls.Add(new Label { Text = CompareSR.DataSynchronizationAdditionalScriptsPage_After, AutoSize = true }, 0, 2);
			layout.Controls.Add(edAfter, 0, 3);
			Controls.Add(layout);
		}

		/// <summary>
		/// Throws InvalidCastException if the page sits in any wizard other than a
		/// DataSynchronizationWizard.
		/// </summary>
		private DataSynchronizationWizard SynchronizationWizard => (DataSynchronizationWizard)Wizard;

		protected override void LoadStateInternal(bool reload)
		{
			// Loads on every call, so returning to the page shows what the wizard currently holds.
			edBefore.Text = SynchronizationWizard.ScriptBefore;
			edAfter.Text = SynchronizationWizard.ScriptAfter;
		}

		public override void SaveState()
		{
			SynchronizationWizard.ScriptBefore = edBefore.Text;
			SynchronizationWizard.ScriptAfter = edAfter.Text;
		}
	}
}
