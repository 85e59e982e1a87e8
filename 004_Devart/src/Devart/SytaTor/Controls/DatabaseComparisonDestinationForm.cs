/*
 * Lets the user pick one side of a database comparison in a small modal dialog. A
 * DestinationChooseControl fills the dialog and is handed out as Destination, so the caller reads
 * the choice through IDestination after OK. The OK and Cancel buttons close the dialog with their
 * DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// Chooses a database as a comparison's side: a connection and its schema.
	/// </summary>
	public class DatabaseComparisonDestinationForm : SizeableDialog
	{
		private readonly DestinationChooseControl destinationControl;

		public DatabaseComparisonDestinationForm(IIocContainer container)
		{
			Text = CompareSR.DatabaseComparisonDestinationForm_Text;
			ClientSize = new Size(420, 140);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ShowInTaskbar = false;
			// The container is passed on so the control can build its presenter and snapshot
			// control.
			destinationControl = new DestinationChooseControl(container) { Dock = DockStyle.Fill };
			var btOk = new Button { Name = "btOk", Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, AutoSize = true };
			var btCancel = new Button { Name = "btCancel", Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			// Right-to-left flow puts Cancel at the right edge, with OK to its left.
			buttons.Controls.Add(btCancel);
			buttons.Controls.Add(btOk);
			Controls.Add(destinationControl);
			Controls.Add(buttons);
			// Enter and Escape press OK and Cancel, closing the dialog with that result.
			AcceptButton = btOk;
			CancelButton = btCancel;
		}

		/// <summary>
		/// The side chosen.
		/// </summary>
		public IDestination Destination => destinationControl;
	}
}
