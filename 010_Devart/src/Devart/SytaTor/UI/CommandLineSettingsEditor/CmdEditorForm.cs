/*
 * Shows a checked list of command-line attributes beside a read-only text box that holds the line
 * the builder makes from the checked ones. Checking or unchecking an item stores the new state in
 * that attribute's model and rebuilds the text at once. The text is also built once when the form
 * is constructed. Copy puts the text on the clipboard, Save writes it to a chosen file, and
 * CommandLine exposes it to the caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// The command line editor's window: the attributes to check (with their tooltips), the line
	/// they make, Copy and Save (a command file).
	/// </summary>
	internal class CmdEditorForm : Form
	{
		private readonly CmdEditorBuilder builder;
		private readonly IList<CmdAttributeModel> attributes;
		private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Left, Width = 200, CheckOnClick = true };
		private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, WordWrap = true, ScrollBars = ScrollBars.Vertical };

		public CmdEditorForm(CmdEditorBuilder builder, IList<CmdAttributeModel> attributes)
		{
			this.builder = builder;
			this.attributes = attributes;
			Text = SR.CommandLineEditorCaption;
			Size = new System.Drawing.Size(700, 400);
			StartPosition = FormStartPosition.CenterParent;
			foreach (CmdAttributeModel attribute in attributes)
			{
				// Items are added in the same order as attributes, so a list index is also an
				// attributes index; the tooltip and ItemCheck handlers rely on this.
				list.Items.Add(attribute, attribute.Enabled);
			}
			var toolTip = new ToolTip();
			list.MouseMove += (sender, e) =>
			{
				int index = list.IndexFromPoint(e.Location);
				string tip = index >= 0 ? attributes[index].CustomAttributeToolTip : null;
				// The tooltip is reset only when the hovered item's tip differs, not on every
				// mouse move; no item counts as an empty tip.
				if (toolTip.GetToolTip(list) != (tip ?? string.Empty))
				{
					toolTip.SetToolTip(list, tip);
				}
			};
			Disposed += (sender, e) => toolTip.Dispose();
			list.ItemCheck += (sender, e) =>
			{
				// ItemCheck fires before the box changes, so the new state must come from
				// e.NewValue and not from the list.
				attributes[e.Index].Enabled = e.NewValue == CheckState.Checked;
				ShowCommandLine();
			};
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var close = new Button { Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
			var save = new Button { Text = SR.CommandLineEditorSave, AutoSize = true };
			var copy = new Button { Text = SR.CommandLineEditorCopy, AutoSize = true };
			save.Click += (sender, e) => Save();
			copy.Click += (sender, e) => Clipboard.SetText(text.Text);
			buttons.Controls.AddRange(new Control[] { close, save, copy });
			CancelButton = close;
			Controls.Add(text);
			// Controls added later dock first, so the buttons take the bottom and the list the
			// left before the text box fills what remains.
			Controls.Add(list);
			Controls.Add(buttons);
			ShowCommandLine();
		}

		public string CommandLine => text.Text;

		private void ShowCommandLine()
		{
			text.Text = builder.GetCommandLine(attributes);
		}

		private void Save()
		{
			using (var dialog = new SaveFileDialog { Filter = SR.CommandLineFileFilter })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					File.WriteAllText(dialog.FileName, text.Text + System.Environment.NewLine);
				}
			}
		}
	}
}
