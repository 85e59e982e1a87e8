/*
 * Edits an Oracle profile's name and resource limits on the General page. The constructor builds
 * the controls, replaces their label texts with the resource strings, and fills each limit combo
 * with the two keywords. It also shifts the editors right for some cultures and font sizes, and
 * only then attaches the change handlers. Loading copies the profile's strings into the boxes, and
 * each handler copies its box back to the matching property and marks the page changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell.Common.Utils;
using DevExpress.XtraEditors;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.Security.Oracle
{
	/// <summary>
	/// The General page of an OracleProfile: its name (editable until the profile is created) and
	/// its resource limits. Each combo writes its text unchanged to the matching profile property
	/// and marks the page changed, except while the page is loading.
	/// </summary>
	internal class OracleProfileEditorPage : SecurityEditorPage
	{
		/// <summary>
		/// Name box; it is enabled only for a profile not yet created.
		/// </summary>
		private TextEdit edName;

		private LabelControl lbName;

		private ComboBoxEdit cbSessionsPerUser;

		private LabelControl lbSessionsPerUser;

		private ComboBoxEdit cbCpuPerSession;

		private LabelControl lbCpuPerSession;

		private ComboBoxEdit cbCpuPerCall;

		private LabelControl lbCpuPerCall;

		private ComboBoxEdit cbConnectTime;

		private LabelControl lbConnectTime;

		private ComboBoxEdit cbIdleTime;

		private LabelControl lbIdleTime;

		private ComboBoxEdit cbLogicalReadsPerSession;

		private LabelControl lbLogicalReadsPerSession;

		private ComboBoxEdit cbLogicalReadsPerCall;

		private LabelControl lbLogicalReadsPerCall;

		private ComboBoxEdit cbPrivateSga;

		private LabelControl lbPrivateSga;

		private ComboBoxEdit cbCompositeLimit;

		private LabelControl lbCompositeLimit;

		private Container components = null;

		public OracleProfileEditorPage()
		{
			// The order matters: InitializeItems walks the controls InitializeComponent added, and
			// the handlers are attached last, so construction never writes to the edited object.
			InitializeComponent();
			LocalizeComponent();
			InitializeItems();
			// Setting Text in code also raises TextChanged, so each handler checks Loading before
			// writing back to the profile.
			edName.TextChanged += edName_TextChanged;
			cbSessionsPerUser.TextChanged += cbSessionsPerUser_TextChanged;
			cbCpuPerSession.TextChanged += cbCpuPerSession_TextChanged;
			cbCpuPerCall.TextChanged += cbCpuPerCall_TextChanged;
			cbConnectTime.TextChanged += cbConnectTime_TextChanged;
			cbIdleTime.TextChanged += cbIdleTime_TextChanged;
			cbLogicalReadsPerSession.TextChanged += cbLogicalReadsPerSession_TextChanged;
			cbLogicalReadsPerCall.TextChanged += cbLogicalReadsPerCall_TextChanged;
			cbPrivateSga.TextChanged += cbPrivateSga_TextChanged;
			cbCompositeLimit.TextChanged += cbCompositeLimit_TextChanged;
		}

		/// <summary>
		/// Disposes the component container when present, then the base page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public override string Id => "General";

		protected override void LoadToControlsInternal(Devart.SytaTor.DbObjects.DbObject dbObject)
		{
			base.LoadToControlsInternal(dbObject);
			// The cast throws unless the edited object is an OracleProfile.
			OracleProfile profile = (OracleProfile)base.LocalObject;
			// While loading, these assignments fire the TextChanged handlers, but Loading makes
			// them skip writing back, so the page is not marked changed. The name is shown as a
			// statement takes it (quoted unless regular), as the user page shows its name.
			edName.Text = base.NameConverter.Validate(profile.Name, ValidateOptions.AsTypedOption | ValidateOptions.QuoteNonRegularNamesOption | ValidateOptions.SkipEmptyNameCheckOption, null);
			// A profile's name can be edited only before the profile is created.
			edName.Enabled = base.LocalObject.IsNotCreated;
			// Each limit string is shown as stored; a value that is neither keyword, such as a
			// number, appears as free text in the combo.
			cbSessionsPerUser.Text = profile.SessionsPerUser;
			cbCpuPerSession.Text = profile.CpuPerSession;
			cbCpuPerCall.Text = profile.CpuPerCall;
			cbConnectTime.Text = profile.ConnectTime;
			cbIdleTime.Text = profile.IdleTime;
			cbLogicalReadsPerSession.Text = profile.LogicalReadsPerSession;
			cbLogicalReadsPerCall.Text = profile.LogicalReadsPerCall;
			cbPrivateSga.Text = profile.PrivateSga;
			cbCompositeLimit.Text = profile.CompositeLimit;
		}

		/// <summary>
		/// Called once from the constructor, after the labels are localized.
		/// </summary>
		private void InitializeItems()
		{
			// The combos stay editable, so a number can be typed as well as picking one of the
			// two keywords.
			foreach (ComboBoxEdit comboBox in new ComboBoxEdit[] { cbSessionsPerUser, cbCpuPerSession, cbCpuPerCall, cbConnectTime, cbIdleTime, cbLogicalReadsPerSession, cbLogicalReadsPerCall, cbPrivateSga, cbCompositeLimit })
			{
				// Every combo offers both keywords, defaultValue first.
				comboBox.Properties.Items.AddRange(new object[2]
				{
					OracleProfile.defaultValue,
					OracleProfile.unlimitedValue
				});
			}
			// Moves the editor column right as the password page does: 10 px for a Russian UI,
			// else 28 px with large system fonts, else 0.
			int offset = ((string.Compare(ServiceManager.Shell.Culture.TwoLetterISOLanguageName, "ru", StringComparison.InvariantCultureIgnoreCase) != 0) ? ((!WinUtils.SystemHasLargeFonts) ? 0 : 28) : 10);
			// With an offset of 0 (a non-Russian UI with normal fonts), the designed layout is
			// kept.
			if (offset != 0)
			{
				// Only editors move, and labels stay at x=16. With large fonts, each editor moves
				// from x=180 to 208 and ends at 376 on the 400 px page.
				foreach (Control control in base.Controls)
				{
					if (control is ComboBoxEdit || control is TextEdit)
					{
						control.Left += offset;
					}
				}
			}
		}

		/// <summary>
		/// Rows are 32 px apart starting at y=8, and each label sits 4 px below its editor. The
		/// English label texts set here are overwritten by LocalizeComponent.
		/// </summary>
		private void InitializeComponent()
		{
			edName = new TextEdit();
			lbName = new LabelControl();
			cbSessionsPerUser = new ComboBoxEdit();
			lbSessionsPerUser = new LabelControl();
			cbCpuPerSession = new ComboBoxEdit();
			lbCpuPerSession = new LabelControl();
			cbCpuPerCall = new ComboBoxEdit();
			lbCpuPerCall = new LabelControl();
			cbConnectTime = new ComboBoxEdit();
			lbConnectTime = new LabelControl();
			cbIdleTime = new ComboBoxEdit();
			lbIdleTime = new LabelControl();
			cbLogicalReadsPerSession = new ComboBoxEdit();
			lbLogicalReadsPerSession = new LabelControl();
			cbLogicalReadsPerCall = new ComboBoxEdit();
			lbLogicalReadsPerCall = new LabelControl();
			cbPrivateSga = new ComboBoxEdit();
			lbPrivateSga = new LabelControl();
			cbCompositeLimit = new ComboBoxEdit();
			lbCompositeLimit = new LabelControl();
			base.SuspendLayout();
			edName.Location = new Point(180, 8);
			edName.Name = "edName";
			edName.Size = new Size(168, 21);
			edName.TabIndex = 1;
			lbName.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbName.Location = new Point(16, 12);
			lbName.Name = "lbName";
			lbName.Size = new Size(150, 16);
			lbName.TabIndex = 0;
			cbSessionsPerUser.Location = new Point(180, 40);
			cbSessionsPerUser.Name = "cbSessionsPerUser";
			cbSessionsPerUser.Size = new Size(168, 21);
			cbSessionsPerUser.TabIndex = 3;
			lbSessionsPerUser.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbSessionsPerUser.Location = new Point(16, 44);
			lbSessionsPerUser.Name = "lbSessionsPerUser";
			lbSessionsPerUser.Size = new Size(150, 16);
			lbSessionsPerUser.TabIndex = 2;
			cbCpuPerSession.Location = new Point(180, 72);
			cbCpuPerSession.Name = "cbCpuPerSession";
			cbCpuPerSession.Size = new Size(168, 21);
			cbCpuPerSession.TabIndex = 5;
			lbCpuPerSession.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbCpuPerSession.Location = new Point(16, 76);
			lbCpuPerSession.Name = "lbCpuPerSession";
			lbCpuPerSession.Size = new Size(150, 16);
			lbCpuPerSession.TabIndex = 4;
			cbCpuPerCall.Location = new Point(180, 104);
			cbCpuPerCall.Name = "cbCpuPerCall";
			cbCpuPerCall.Size = new Size(168, 21);
			cbCpuPerCall.TabIndex = 7;
			lbCpuPerCall.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbCpuPerCall.Location = new Point(16, 108);
			lbCpuPerCall.Name = "lbCpuPerCall";
			lbCpuPerCall.Size = new Size(150, 16);
			lbCpuPerCall.TabIndex = 6;
			cbConnectTime.Location = new Point(180, 136);
			cbConnectTime.Name = "cbConnectTime";
			cbConnectTime.Size = new Size(168, 21);
			cbConnectTime.TabIndex = 9;
			lbConnectTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbConnectTime.Location = new Point(16, 140);
			lbConnectTime.Name = "lbConnectTime";
			lbConnectTime.Size = new Size(150, 16);
			lbConnectTime.TabIndex = 8;
			cbIdleTime.Location = new Point(180, 168);
			cbIdleTime.Name = "cbIdleTime";
			cbIdleTime.Size = new Size(168, 21);
			cbIdleTime.TabIndex = 11;
			lbIdleTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbIdleTime.Location = new Point(16, 172);
			lbIdleTime.Name = "lbIdleTime";
			lbIdleTime.Size = new Size(150, 16);
			lbIdleTime.TabIndex = 10;
			cbLogicalReadsPerSession.Location = new Point(180, 200);
			cbLogicalReadsPerSession.Name = "cbLogicalReadsPerSession";
			cbLogicalReadsPerSession.Size = new Size(168, 21);
			cbLogicalReadsPerSession.TabIndex = 13;
			lbLogicalReadsPerSession.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbLogicalReadsPerSession.Location = new Point(16, 204);
			lbLogicalReadsPerSession.Name = "lbLogicalReadsPerSession";
			lbLogicalReadsPerSession.Size = new Size(150, 16);
			lbLogicalReadsPerSession.TabIndex = 12;
			cbLogicalReadsPerCall.Location = new Point(180, 232);
			cbLogicalReadsPerCall.Name = "cbLogicalReadsPerCall";
			cbLogicalReadsPerCall.Size = new Size(168, 21);
			cbLogicalReadsPerCall.TabIndex = 15;
			lbLogicalReadsPerCall.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbLogicalReadsPerCall.Location = new Point(16, 236);
			lbLogicalReadsPerCall.Name = "lbLogicalReadsPerCall";
			lbLogicalReadsPerCall.Size = new Size(150, 16);
			lbLogicalReadsPerCall.TabIndex = 14;
			cbPrivateSga.Location = new Point(180, 264);
			cbPrivateSga.Name = "cbPrivateSga";
			cbPrivateSga.Size = new Size(168, 21);
			cbPrivateSga.TabIndex = 17;
			lbPrivateSga.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbPrivateSga.Location = new Point(16, 268);
			lbPrivateSga.Name = "lbPrivateSga";
			lbPrivateSga.Size = new Size(150, 16);
			lbPrivateSga.TabIndex = 16;
			cbCompositeLimit.Location = new Point(180, 296);
			cbCompositeLimit.Name = "cbCompositeLimit";
			cbCompositeLimit.Size = new Size(168, 21);
			cbCompositeLimit.TabIndex = 19;
			lbCompositeLimit.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbCompositeLimit.Location = new Point(16, 300);
			lbCompositeLimit.Name = "lbCompositeLimit";
			lbCompositeLimit.Size = new Size(150, 16);
			lbCompositeLimit.TabIndex = 18;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(edName);
			base.Controls.Add(lbName);
			base.Controls.Add(cbSessionsPerUser);
			base.Controls.Add(lbSessionsPerUser);
			base.Controls.Add(cbCpuPerSession);
			base.Controls.Add(lbCpuPerSession);
			base.Controls.Add(cbCpuPerCall);
			base.Controls.Add(lbCpuPerCall);
			base.Controls.Add(cbConnectTime);
			base.Controls.Add(lbConnectTime);
			base.Controls.Add(cbIdleTime);
			base.Controls.Add(lbIdleTime);
			base.Controls.Add(cbLogicalReadsPerSession);
			base.Controls.Add(lbLogicalReadsPerSession);
			base.Controls.Add(cbLogicalReadsPerCall);
			base.Controls.Add(lbLogicalReadsPerCall);
			base.Controls.Add(cbPrivateSga);
			base.Controls.Add(lbPrivateSga);
			base.Controls.Add(cbCompositeLimit);
			base.Controls.Add(lbCompositeLimit);
			base.Name = "OracleProfileEditorPage";
			base.Size = new Size(400, 360);
			base.ResumeLayout(false);
			lbName.Text = "Name:";
			lbSessionsPerUser.Text = "Sessions Per User:";
			lbCpuPerSession.Text = "CPU Per Session (1/100 s):";
			lbCpuPerCall.Text = "CPU Per Call (1/100 s):";
			lbConnectTime.Text = "Connect Time (Minutes):";
			lbIdleTime.Text = "Idle Time (Minutes):";
			lbLogicalReadsPerSession.Text = "Logical Reads Per Session:";
			lbLogicalReadsPerCall.Text = "Logical Reads Per Call:";
			lbPrivateSga.Text = "Private SGA (Bytes):";
			lbCompositeLimit.Text = "Composite Limit:";
		}

		/// <summary>
		/// Must run after InitializeComponent, otherwise its hard-coded texts would replace these.
		/// </summary>
		private void LocalizeComponent()
		{
			// Each resource text equals the literal InitializeComponent set, so the page reads the
			// same either way; only these values reach the screen.
			lbName.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbName_Text;
			lbSessionsPerUser.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbSessionsPerUser_Text;
			lbCpuPerSession.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbCpuPerSession_Text;
			lbCpuPerCall.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbCpuPerCall_Text;
			lbConnectTime.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbConnectTime_Text;
			lbIdleTime.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbIdleTime_Text;
			lbLogicalReadsPerSession.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbLogicalReadsPerSession_Text;
			lbLogicalReadsPerCall.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbLogicalReadsPerCall_Text;
			lbPrivateSga.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbPrivateSga_Text;
			lbCompositeLimit.Text = OracleObjectEditorsRes.OracleProfileEditorPage_lbCompositeLimit_Text;
		}

		/// <summary>
		/// The name is written back as the server keeps it: a quoted name without its quotes,
		/// another in upper case.
		/// </summary>
		private void edName_TextChanged(object sender, EventArgs e)
		{
			// Skipped during a load, when LoadToControlsInternal sets the text itself.
			if (!base.Loading)
			{
				string text = edName.Text;
				// For example, typing dev_profile stores DEV_PROFILE.
				base.LocalObject.Name = base.NameConverter.IsQuoted(text) ? base.NameConverter.ClearQuotes(text) : text.ToUpperInvariant();
				WasChanged = true;
			}
		}

		/// <summary>
		/// Like the handlers below, this copies the text as typed with no check: 10, UNLIMITED or
		/// an empty box all reach the profile unchanged.
		/// </summary>
		private void cbSessionsPerUser_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).SessionsPerUser = cbSessionsPerUser.Text;
				WasChanged = true;
			}
		}

		/// <summary>
		/// CPU values are passed on in the hundredths of a second their label names.
		/// </summary>
		private void cbCpuPerSession_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).CpuPerSession = cbCpuPerSession.Text;
				WasChanged = true;
			}
		}

		private void cbCpuPerCall_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).CpuPerCall = cbCpuPerCall.Text;
				WasChanged = true;
			}
		}

		/// <summary>
		/// Connect and idle times are stored in the minutes their labels show.
		/// </summary>
		private void cbConnectTime_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).ConnectTime = cbConnectTime.Text;
				WasChanged = true;
			}
		}

		private void cbIdleTime_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).IdleTime = cbIdleTime.Text;
				WasChanged = true;
			}
		}

		/// <summary>
		/// Logical reads per session and per call are separate properties, each fed by its own
		/// combo.
		/// </summary>
		private void cbLogicalReadsPerSession_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).LogicalReadsPerSession = cbLogicalReadsPerSession.Text;
				WasChanged = true;
			}
		}

		private void cbLogicalReadsPerCall_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).LogicalReadsPerCall = cbLogicalReadsPerCall.Text;
				WasChanged = true;
			}
		}

		/// <summary>
		/// Private SGA is stored as typed, in the bytes its label names.
		/// </summary>
		private void cbPrivateSga_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PrivateSga = cbPrivateSga.Text;
				WasChanged = true;
			}
		}

		/// <summary>
		/// The last limit; its text goes to CompositeLimit unchanged, as with the others.
		/// </summary>
		private void cbCompositeLimit_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).CompositeLimit = cbCompositeLimit.Text;
				WasChanged = true;
			}
		}
	}
}
