/*
 * Shows an Oracle profile's seven password and login limits as editable combo boxes and writes
 * each edit straight back to the profile. The constructor builds the controls, replaces the
 * designer label texts with localized resources, fills the drop-down choices and shifts the
 * editors for culture or font size, and only then hooks the TextChanged handlers.
 * LoadToControlsInternal copies the profile's values into the boxes and enables them according to
 * server support. Each handler copies its box's text into the matching profile property and sets
 * WasChanged, unless the page is loading.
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
internal class OracleProfilePasswordEditor : SecurityEditorPage
{
		private ComboBoxEdit cbLifeTime;

		private LabelControl lbLifeTime;

		private ComboBoxEdit cbGraceTime;

		private LabelControl lbGraceTime;

		private ComboBoxEdit cbReuseMax;

		private LabelControl lbReuseMax;

		private ComboBoxEdit cbReuseTime;

		private LabelControl lbReuseTime;

		private ComboBoxEdit cbVerifyFunction;

		private LabelControl lbVerifyFunction;

		private ComboBoxEdit cbFailedLoginAttempts;

		private LabelControl lbFailedLoginAttempts;

		private ComboBoxEdit cbLockTime;

		private LabelControl lbLockTime;

		private Container components = null;

		public OracleProfilePasswordEditor()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the labels and assigns English texts;
			// the localized strings then replace those defaults, and calling this earlier would
			// hit labels that do not exist yet.
			LocalizeComponent();
			InitializeItems();
			cbGraceTime.TextChanged += cbGraceTime_TextChanged;
			cbLifeTime.TextChanged += cbLifeTime_TextChanged;
			cbReuseMax.TextChanged += cbReuseMax_TextChanged;
			cbReuseTime.TextChanged += cbReuseTime_TextChanged;
			cbVerifyFunction.TextChanged += cbVerifyFunction_TextChanged;
			cbFailedLoginAttempts.TextChanged += cbFailedLoginAttempts_TextChanged;
			cbLockTime.TextChanged += cbLockTime_TextChanged;
		}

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
			// The cast assumes the page's local object is an OracleProfile; any other type throws
			// InvalidCastException here, before any box is filled.
			OracleProfile profile = (OracleProfile)base.LocalObject;
			cbLifeTime.Text = profile.PasswordLifeTime;
			cbGraceTime.Text = profile.PasswordGraceTime;
			cbReuseMax.Text = profile.PasswordReuseMax;
			cbReuseTime.Text = profile.PasswordReuseTime;
			cbVerifyFunction.Text = profile.PasswordVerifyFunction;
			cbFailedLoginAttempts.Text = profile.FailedLoginAttempts;
			cbLockTime.Text = profile.PasswordLockTime;
			// One server capability flag governs all seven boxes: when SupportsUserAuthentication
			// is not reported, every box is disabled but still shows the loaded value.
			bool supported = ((IPropertyProvider)profile.ServerInformation).IsPropertySupported("SupportsUserAuthentication");
			cbLockTime.Enabled = supported;
			cbFailedLoginAttempts.Enabled = supported;
			cbVerifyFunction.Enabled = supported;
			cbReuseTime.Enabled = supported;
			cbReuseMax.Enabled = supported;
			cbGraceTime.Enabled = supported;
			cbLifeTime.Enabled = supported;
		}

		private void InitializeItems()
		{
			// Each box gets the profile's default and unlimited values as presets, except the
			// verify function, which offers the literal NULL in place of unlimited.
			cbLifeTime.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			cbGraceTime.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			cbReuseTime.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			cbReuseMax.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			cbVerifyFunction.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				"NULL"
			});
			cbFailedLoginAttempts.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			cbLockTime.Properties.Items.AddRange(new object[2]
			{
				OracleProfile.defaultValue,
				OracleProfile.unlimitedValue
			});
			// Language is checked before fonts: a Russian UI gives 10 pixels whatever the font
			// setting, otherwise large system fonts give 28 and normal fonts 0. For example, with
			// large fonts and a non-Russian UI, cbLifeTime moves from x=140 to x=168.
			int offset = 0;
			offset = ((string.Compare(ServiceManager.Shell.Culture.TwoLetterISOLanguageName, "ru", StringComparison.InvariantCultureIgnoreCase) != 0) ? ((!WinUtils.SystemHasLargeFonts) ? 0 : 28) : 10);
			if (offset != 0)
			{
				// Only editor controls move; the labels stay at x=16, so the gap between the label
				// column and the editors widens by the offset.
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
		/// Rows sit on a fixed 32-pixel pitch from y=8 to y=200, with labels at x=16 and editors at
		/// x=140; tab order runs from the life time label (21) down to the lock time box (34).
		/// </summary>
		private void InitializeComponent()
		{
			cbLockTime = new ComboBoxEdit();
			lbLockTime = new LabelControl();
			cbFailedLoginAttempts = new ComboBoxEdit();
			lbFailedLoginAttempts = new LabelControl();
			cbVerifyFunction = new ComboBoxEdit();
			lbVerifyFunction = new LabelControl();
			cbReuseTime = new ComboBoxEdit();
			lbReuseTime = new LabelControl();
			cbReuseMax = new ComboBoxEdit();
			lbReuseMax = new LabelControl();
			cbGraceTime = new ComboBoxEdit();
			lbGraceTime = new LabelControl();
			cbLifeTime = new ComboBoxEdit();
			lbLifeTime = new LabelControl();
			base.SuspendLayout();
			cbLockTime.Location = new Point(140, 200);
			cbLockTime.Name = "cbLockTime";
			cbLockTime.Size = new Size(168, 21);
			cbLockTime.TabIndex = 34;
			lbLockTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbLockTime.Location = new Point(16, 204);
			lbLockTime.Name = "lbLockTime";
			lbLockTime.Size = new Size(96, 16);
			lbLockTime.TabIndex = 33;
			cbFailedLoginAttempts.Location = new Point(140, 168);
			cbFailedLoginAttempts.Name = "cbFailedLoginAttempts";
			cbFailedLoginAttempts.Size = new Size(168, 21);
			cbFailedLoginAttempts.TabIndex = 32;
			lbFailedLoginAttempts.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbFailedLoginAttempts.Location = new Point(16, 172);
			lbFailedLoginAttempts.Name = "lbFailedLoginAttempts";
			lbFailedLoginAttempts.Size = new Size(117, 16);
			lbFailedLoginAttempts.TabIndex = 31;
			cbVerifyFunction.Location = new Point(140, 136);
			cbVerifyFunction.Name = "cbVerifyFunction";
			cbVerifyFunction.Size = new Size(168, 21);
			cbVerifyFunction.TabIndex = 30;
			lbVerifyFunction.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbVerifyFunction.Location = new Point(16, 140);
			lbVerifyFunction.Name = "lbVerifyFunction";
			lbVerifyFunction.Size = new Size(83, 16);
			lbVerifyFunction.TabIndex = 29;
			cbReuseTime.Location = new Point(140, 104);
			cbReuseTime.Name = "cbReuseTime";
			cbReuseTime.Size = new Size(168, 21);
			cbReuseTime.TabIndex = 28;
			lbReuseTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbReuseTime.Location = new Point(16, 108);
			lbReuseTime.Name = "lbReuseTime";
			lbReuseTime.Size = new Size(105, 16);
			lbReuseTime.TabIndex = 27;
			cbReuseMax.Location = new Point(140, 72);
			cbReuseMax.Name = "cbReuseMax";
			cbReuseMax.Size = new Size(168, 21);
			cbReuseMax.TabIndex = 26;
			lbReuseMax.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbReuseMax.Location = new Point(16, 76);
			lbReuseMax.Name = "lbReuseMax";
			lbReuseMax.Size = new Size(64, 16);
			lbReuseMax.TabIndex = 25;
			cbGraceTime.Location = new Point(140, 40);
			cbGraceTime.Name = "cbGraceTime";
			cbGraceTime.Size = new Size(168, 21);
			cbGraceTime.TabIndex = 24;
			lbGraceTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbGraceTime.Location = new Point(16, 44);
			lbGraceTime.Name = "lbGraceTime";
			lbGraceTime.Size = new Size(103, 16);
			lbGraceTime.TabIndex = 23;
			cbLifeTime.Location = new Point(140, 8);
			cbLifeTime.Name = "cbLifeTime";
			cbLifeTime.Size = new Size(168, 21);
			cbLifeTime.TabIndex = 22;
			lbLifeTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
			lbLifeTime.Location = new Point(16, 12);
			lbLifeTime.Name = "lbLifeTime";
			lbLifeTime.Size = new Size(90, 16);
			lbLifeTime.TabIndex = 21;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(cbLockTime);
			base.Controls.Add(lbLockTime);
			base.Controls.Add(cbFailedLoginAttempts);
			base.Controls.Add(lbFailedLoginAttempts);
			base.Controls.Add(cbVerifyFunction);
			base.Controls.Add(lbVerifyFunction);
			base.Controls.Add(cbReuseTime);
			base.Controls.Add(lbReuseTime);
			base.Controls.Add(cbReuseMax);
			base.Controls.Add(lbReuseMax);
			base.Controls.Add(cbGraceTime);
			base.Controls.Add(lbGraceTime);
			base.Controls.Add(cbLifeTime);
			base.Controls.Add(lbLifeTime);
			base.Name = "OracleProfilePasswordEditor";
			base.Size = new Size(400, 300);
			base.ResumeLayout(false);
			lbLockTime.Text = "Lock Time (Days):";
			lbFailedLoginAttempts.Text = "Failed Login Attempts:";
			lbVerifyFunction.Text = "Verify Function:";
			lbReuseTime.Text = "Reuse Time (Days):";
			lbReuseMax.Text = "Reuse Max:";
			lbGraceTime.Text = "Grace Time (Days):";
			lbLifeTime.Text = "Life Time (Days):";
		}

		private void LocalizeComponent()
		{
			lbLockTime.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbLockTime_Text;
			lbFailedLoginAttempts.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbFailedLoginAttempts_Text;
			lbVerifyFunction.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbVerifyFunction_Text;
			lbReuseTime.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbReuseTime_Text;
			lbReuseMax.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbReuseMax_Text;
			lbGraceTime.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbGraceTime_Text;
			lbLifeTime.Text=Devart.SytaTor.Oracle.OracleObjectEditorsRes.OracleProfilePasswordEditorPage_lbLifeTime_Text;
		}

		/// <summary>
		/// Every handler in this page follows this pattern: while the base page reports Loading,
		/// the change is ignored, so nothing is written to the profile and WasChanged stays as it
		/// was; otherwise each text change is stored in the profile immediately.
		/// </summary>
		private void cbGraceTime_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordGraceTime = cbGraceTime.Text;
				WasChanged = true;
			}
		}

		private void cbLifeTime_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordLifeTime = cbLifeTime.Text;
				WasChanged = true;
			}
		}

		private void cbReuseMax_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordReuseMax = cbReuseMax.Text;
				WasChanged = true;
			}
		}

		private void cbReuseTime_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordReuseTime = cbReuseTime.Text;
				WasChanged = true;
			}
		}

		private void cbVerifyFunction_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordVerifyFunction = cbVerifyFunction.Text;
				WasChanged = true;
			}
		}

		private void cbFailedLoginAttempts_TextChanged(object sender, EventArgs e)
		{
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).FailedLoginAttempts = cbFailedLoginAttempts.Text;
				WasChanged = true;
			}
		}

		private void cbLockTime_TextChanged(object sender, EventArgs e)
      {
			if (!base.Loading)
			{
				((OracleProfile)base.LocalObject).PasswordLockTime = cbLockTime.Text;
				WasChanged = true;
			}
		}
	}
}
