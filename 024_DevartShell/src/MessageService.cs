/*
 * Shows the program's messages as modal Windows Forms boxes. AskQuestion and ShowError use the
 * standard message box, and ShowError is always captioned with the product name. ShowMessage
 * builds its own dialog for any set of buttons and reports by index which one was pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Devart.Shell
{
    public interface IMessageService
    {
        /// <summary>
        /// Asks the user a yes/no question; true for yes.
        /// </summary>
        bool AskQuestion(IWin32Window owner, string message, string caption);

        /// <summary>
        /// Tells the user of an error: its message.
        /// </summary>
        void ShowError(IWin32Window owner, Exception exception);

        /// <summary>
        /// The caption of the program's messages.
        /// </summary>
        string DefaultCaption { get; }

        /// <summary>
        /// Shows the message with a button of each text; the index of the one chosen, the cancel
        /// button's when the box is closed.
        /// </summary>
        int ShowMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon);
    }

    internal class MessageService : IMessageService
    {
        public bool AskQuestion(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void ShowError(IWin32Window owner, Exception exception)
        {
            // Only the exception's own message is shown, not its inner exceptions or its stack.
            MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public string DefaultCaption => Application.ProductName;

        public int ShowMessage(IWin32Window owner, string message, string caption, string[] buttons, int defaultButton, int cancelButton, MessageIcon icon)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
            {
                // icon must be Error, Warning or Information; any other value has no entry here,
                // and the lookup below throws KeyNotFoundException.
                var icons = new Dictionary<MessageIcon, System.Drawing.Icon> { { MessageIcon.Error, System.Drawing.SystemIcons.Error },
                    { MessageIcon.Warning, System.Drawing.SystemIcons.Warning }, { MessageIcon.Information, System.Drawing.SystemIcons.Information } };
                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
                layout.Controls.Add(new PictureBox { Image = icons[icon].ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                // A maximum height of 0 leaves the height unbounded, so long text wraps at 480
                // pixels and the label grows downward.
                layout.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new System.Drawing.Size(480, 0) }, 1, 0);
                var bar = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                layout.Controls.Add(bar, 0, 1);
                layout.SetColumnSpan(bar, 2);
                // Stays at cancelButton unless a button is clicked, so closing the box from its
                // title bar returns the cancel index.
                int chosen = cancelButton;
                // Buttons are added last to first into a right-to-left flow, so they read in array
                // order: for Yes, No, Cancel, Cancel is added first and lands at the right edge.
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    // A copy is made for each iteration because the lambda would otherwise capture
                    // the single loop variable and see -1 once the loop ends.
                    int index = i;
                    var button = new Button { Text = buttons[i], AutoSize = true };
                    button.Click += (sender, e) => { chosen = index; form.Close(); };
                    bar.Controls.Add(button);
                    if (i == defaultButton)
                    {
                        form.AcceptButton = button;
                        // Focus moves to the default button once the form is visible; an index
                        // outside the array gives no default button.
                        form.Shown += (sender, e) => button.Focus();
                    }
                }
                form.Controls.Add(layout);
                form.ShowDialog(owner);
                return chosen;
            }
        }
    }
}
