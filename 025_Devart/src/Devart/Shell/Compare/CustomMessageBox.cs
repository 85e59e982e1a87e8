using System;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// A message box that can show any image beside its text. Call LayoutDialog, then show it as a
	/// dialog; a button closes it with its DialogResult.
	/// </summary>
	public class CustomMessageBox : Form
	{
		private const int Spacing = 12;
		private static readonly Size ButtonSize = new Size(75, 23);

		private readonly PictureBox pictureBox;
		private readonly Label messageLabel;

		public CustomMessageBox()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			this.pictureBox = new PictureBox();
			this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.pictureBox.Location = new Point(Spacing, Spacing);
			this.pictureBox.Parent = this;

			this.messageLabel = new Label();
			this.messageLabel.UseMnemonic = false;
			this.messageLabel.Parent = this;
		}

		/// <summary>
		/// Lays the box out for the given content: the image on the left, the message wrapped to
		/// the width beside it, and the buttons in a row below, aligned right.
		/// </summary>
		/// <param name="message">The text of the box.</param>
		/// <param name="title">The caption of the box.</param>
		/// <param name="image">Shown left of the text; null for none.</param>
		/// <param name="buttons">The buttons to show.</param>
		/// <param name="defaultButton">The button that has focus and answers Enter.</param>
		/// <param name="showInTaskbar">Whether the box has a taskbar button of its own.</param>
		/// <param name="width">The width of the box's client area, in pixels.</param>
		public void LayoutDialog(string message, string title, Image image, CustomMessageBoxButtons buttons, CustomMessageBoxButtons defaultButton, bool showInTaskbar, int width)
		{
			this.SuspendLayout();
			this.Text = title;
			this.ShowInTaskbar = showInTaskbar;

			int textLeft = Spacing;
			int contentHeight = 0;
			this.pictureBox.Image = image;
			this.pictureBox.Visible = image != null;
			if (image != null)
			{
				this.pictureBox.Size = image.Size;
				textLeft += image.Width + Spacing;
				contentHeight = image.Height;
			}

			int textWidth = Math.Max(1, width - textLeft - Spacing);
			Size textSize = TextRenderer.MeasureText(message, this.Font, new Size(textWidth, int.MaxValue), TextFormatFlags.WordBreak);
			this.messageLabel.Text = message;
			this.messageLabel.Bounds = new Rectangle(textLeft, Spacing, textWidth, textSize.Height);
			contentHeight = Math.Max(contentHeight, textSize.Height);

			int buttonTop = Spacing + contentHeight + Spacing;
			int buttonRight = width - Spacing;
			if ((buttons & CustomMessageBoxButtons.Cancel) != 0)
			{
				Button cancelButton = AddButton("Cancel", DialogResult.Cancel, ref buttonRight, buttonTop);
				this.CancelButton = cancelButton;
				if (defaultButton == CustomMessageBoxButtons.Cancel)
				{
					this.AcceptButton = cancelButton;
					this.ActiveControl = cancelButton;
				}
			}

			this.ClientSize = new Size(width, buttonTop + ButtonSize.Height + Spacing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Places a button with its right edge at right, and moves right past it to the left.
		/// </summary>
		private Button AddButton(string text, DialogResult result, ref int right, int top)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.Size = ButtonSize;
			button.Location = new Point(right - ButtonSize.Width, top);
			button.Parent = this;
			right -= ButtonSize.Width + Spacing / 2;
			return button;
		}
	}
}
