/*
 * A panel split into three docked child panels: a side strip on the left or right, a top strip and
 * a filling body.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Devart.Shell.Compare
{
	public class HostPanel : FixedPanel
	{
		private FixedPanel sidePanel;
		private FixedPanel bodyPanel;
		private FixedPanel topPanel;

		public HostPanel(bool leftSided)
		{
			InitializeComponent(leftSided);
		}

		public System.Windows.Forms.Panel SidePanel
		{
			get { return this.sidePanel; }
		}

		public System.Windows.Forms.Panel BodyPanel
		{
			get { return this.bodyPanel; }
		}

		public System.Windows.Forms.Panel TopPanel
		{
			get { return this.topPanel; }
		}



		/// <summary>
		/// Docking follows reverse add order, so sidePanel docks first across the full height,
		/// topPanel then spans the remaining width, and bodyPanel fills the rest.
		/// </summary>
		private void InitializeComponent(bool leftSided)
		{
			this.sidePanel = new FixedPanel();
			this.topPanel = new FixedPanel();
			this.bodyPanel = new FixedPanel();
			this.SuspendLayout();
			// 
			// SidePanel
			// 
			this.sidePanel.AutoSize = true;
			this.sidePanel.Dock = leftSided ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Right;
			this.sidePanel.Location = new System.Drawing.Point(0, 0);
			this.sidePanel.Name = "SidePanel";
			this.sidePanel.Size = new System.Drawing.Size(0, 372);
			this.sidePanel.TabIndex = 0;
			// 
			// TopPanel
			// 
			this.topPanel.AutoSize = true;
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "TopPanel";
			this.topPanel.Size = new System.Drawing.Size(383, 0);
			this.topPanel.TabIndex = 1;
			// 
			// BodyPanel
			// 
			this.bodyPanel.BackColor = System.Drawing.SystemColors.Window;
			this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyPanel.Location = new System.Drawing.Point(0, 0);
			this.bodyPanel.Name = "BodyPanel";
			this.bodyPanel.Size = new System.Drawing.Size(383, 372);
			this.bodyPanel.TabIndex = 2;
			// 
			// HostPanel
			// 
			this.Controls.Add(this.bodyPanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.sidePanel);
			this.ResumeLayout(false);
		}
	}
}
