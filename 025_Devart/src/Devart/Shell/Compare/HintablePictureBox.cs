/*
 * A PictureBox that shows a hint through its own ToolTip and resets that tooltip each time the
 * pointer leaves.
 */
using System;
using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	public class HintablePictureBox : PictureBox
	{
		private readonly ToolTip toolTip;

		/// <summary>
		/// All delays are in milliseconds: the hint appears after 100, stays up to 10000, and
		/// reappears after 20 when moving between controls.
		/// </summary>
		public HintablePictureBox()
		{
			this.toolTip = new ToolTip();
			this.toolTip.AutomaticDelay = 100;
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 20;
		}

		public ToolTipIcon HintIcon
		{
			get { return this.toolTip.ToolTipIcon; }
			set { this.toolTip.ToolTipIcon = value; }
		}

		public string HintTitle
		{
			get { return this.toolTip.ToolTipTitle; }
			set { this.toolTip.ToolTipTitle = value; }
		}

		/// <summary>
		/// Setting null or empty text removes the hint; reading returns an empty string when none
		/// is set.
		/// </summary>
		public string Hint { get { return toolTip.GetToolTip(this); } set { toolTip.SetToolTip(this, value); } }

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Clearing and then setting the same text re-registers this control with the tooltip,
			// so the hint text itself never changes.
			string hint = toolTip.GetToolTip(this);
			toolTip.SetToolTip(this, null);
			toolTip.SetToolTip(this, hint);
		}
	}
}
