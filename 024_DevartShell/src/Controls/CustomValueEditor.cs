/*
 * Shows a small modal text dialog preloaded with a value. OK and Cancel end it with the matching
 * DialogResult, and Enter or Esc press those buttons.
 */
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// Edits one value of an option as text: the dialog's caption names the option; Result is the
    /// text as it was accepted.
    /// </summary>
    public class CustomValueEditor : Form
    {
        private readonly TextBox edValue = new TextBox { Name = "edValue", Dock = DockStyle.Top };

        public CustomValueEditor(string value, string caption)
        {
            Text = caption;
            Size = new System.Drawing.Size(420, 110);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            var btOk = new Button { Name = "btOk", Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, AutoSize = true };
            var btCancel = new Button { Name = "btCancel", Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // In a right-to-left flow the first control added sits at the right edge, so Cancel
            // appears to the right of OK.
            buttons.Controls.AddRange(new Control[] { btCancel, btOk });
            Controls.Add(edValue);
            Controls.Add(buttons);
            AcceptButton = btOk;
            CancelButton = btCancel;
            edValue.Text = value ?? string.Empty;
        }

        /// <summary>
        /// Reads the text box directly, so it holds whatever was typed however the dialog closed;
        /// the DialogResult tells whether the text was accepted.
        /// </summary>
        public object Result => edValue.Text;
    }
}
