/*
 * Shows the live output of the export or import run, reading it from whichever wizard owns the
 * page. A 250 ms timer started on load polls Output and copies it into the read-only box. The
 * timer stops once the page is hidden.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Oracle.Wizards.Utility;

using WizardPage = Devart.Shell.Wizards.WizardPage;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// Shown while the exp or imp utility runs: its output as it comes.
	/// </summary>
	public class ProcessPage : WizardPage
	{
		private System.ComponentModel.IContainer components = null;
		private LabelControl lbProcess;
		private TextBox edOutput;
		private Timer timer;
		private bool expMode;

		public ProcessPage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			lbProcess.Text = OracleSchemaToolsRes.ProcessPage_lbProcess_Text;
			// The wizard's Name decides which wizard type Output casts to, so the page must belong
			// to an ExportUtilityWizard with this name or to an ImportWizard.
			expMode = wizard.Name == "UtilityExportWizard";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private string Output => expMode ? ((ExportUtilityWizard)Wizard).OutputText : ((ImportWizard)Wizard).FinalExecutionOutput;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);
			edOutput.Text = Output;
			timer.Start();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible)
				timer.Stop();
		}

		/// <summary>
		/// The wizard reads the utility's output on a thread of its own; the page takes what has come.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			string output = Output;
			// Only lengths are compared; the box is rewritten when they differ and then scrolled
			// to its end so the newest line stays in view.
			if (output.Length == edOutput.TextLength)
				return;
			edOutput.Text = output;
			edOutput.SelectionStart = edOutput.TextLength;
			edOutput.ScrollToCaret();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbProcess = new DevExpress.XtraEditors.LabelControl();
			this.edOutput = new System.Windows.Forms.TextBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lbProcess
			// 
			this.lbProcess.Location = new System.Drawing.Point(16, 8);
			this.lbProcess.Name = "lbProcess";
			this.lbProcess.Size = new System.Drawing.Size(468, 16);
			this.lbProcess.TabIndex = 0;
			// 
			// edOutput
			// 
			this.edOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edOutput.Location = new System.Drawing.Point(16, 28);
			this.edOutput.Multiline = true;
			this.edOutput.Name = "edOutput";
			this.edOutput.ReadOnly = true;
			this.edOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.edOutput.Size = new System.Drawing.Size(468, 230);
			this.edOutput.TabIndex = 1;
			this.edOutput.WordWrap = false;
			// 
			// timer
			// 
			this.timer.Interval = 250;
			this.timer.Tick += new System.EventHandler(this.OnTimerTick);
			// 
			// ProcessPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbProcess,
				this.edOutput});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "ProcessPage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
