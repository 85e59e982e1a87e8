/*
 * A button that can never be selected, drops window message 7 and raises its own MouseClick after
 * every Click.
 */
using System;
using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	public class FocuslessButton : FixedButton
	{
		/// <summary>
		/// This event is raised only from OnClick, always with EventArgs.Empty.
		/// </summary>
		public event EventHandler MouseClick;

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.MouseClick != null)
			{
				this.MouseClick(this, EventArgs.Empty);
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The Selectable style is cleared on every message, so it cannot come back.
			if (this.GetStyle(ControlStyles.Selectable))
				this.SetStyle(ControlStyles.Selectable, false);

			// Returning skips base handling of this message entirely.
			if (m.Msg == 7)
				return;

			base.WndProc(ref m);
		}
	}
}
