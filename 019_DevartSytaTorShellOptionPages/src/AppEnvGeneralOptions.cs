/*
 * Provides an options page that edits two option groups, "Shell" and "ServerDescribing", through
 * check boxes, two combo boxes and two spin editors. The constructor fills the skin list from
 * every visual style and builds the startup list from the features that are available.
 * LoadToControls opens both groups for editing and copies their values into the controls.
 * ValidateControls checks that both counts are within 1 to 24, ApplyChanges writes the control
 * values back and commits both groups, and DiscardChanges closes both edits without saving.
 * ApplyChanges relies on the group fields that only LoadToControls sets, so LoadToControls must
 * run first.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Devart.Common;
using Devart.Common.Analytics;
using Devart.SytaTor;
using Devart.SytaTor.Shell.Services;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.Shell.Drawing;
using Devart.Windows.Environment;
using Devart.Windows.Forms.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using static Devart.SytaTor.StudioSR;

namespace Devart.SytaTor.Shell.OptionPages {
	/// <summary>
	/// General options
	/// </summary>
	[OptionPage(Id = "EnvGeneral", Order = 0, Category = "Environment", Name = "General", Resource = typeof(GlossaryRes))]
	[EnvironmentOptionPageCategory]
	internal class AppEnvGeneralOptions : BaseOptionsControl {
		#region fields

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Control names returned by SearchExclusions; the listed label is the one whose text is
		/// replaced by the option's description during LoadToControls.
		/// </summary>
		readonly IEnumerable<string> SearchExclusionsList = new[] { "lbReadUncommitted" };

		/// <summary>
		/// Edit handles opened by StartEditGroup in LoadToControls and closed by FinishEditGroup in
		/// ApplyChanges or DiscardChanges; both stay null until LoadToControls runs.
		/// </summary>
		private IOptionGroup m_Shell;
		private IOptionGroup m_ServerDescribing;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the AppEnvGeneralOptions class.
		/// </summary>
		public AppEnvGeneralOptions() {
			// InitializeComponent must come first because InitializeTexts assigns captions to the
			// controls it creates.
			InitializeComponent();
			InitializeTexts();

			// The forms skin check box is shown only when the operating system reports no
			// emulation.
			this.chkMainFormSkin.Visible = Devart.Windows.Environment.OperatingSystem.Local.Emulation == Emulation.None;

			// Items are added in AllStyles order, and LoadToControls selects the stored style by
			// its index in this list.
			foreach (VisualStyle visualStyle in StandaloneToolVisualStyleService.AllStyles) {
				cbSkin.Properties.Items.Add(new VisualStyleItem(visualStyle.GetDisplayName(), visualStyle));
			}

			// The start page entry always comes first and the empty environment entry always comes
			// last; exactly one of the query or SQL entries is added between the feature-dependent
			// ones, so the list has at least three items.
			cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.ShowStartupPage, StartPageShowStartPage));
			if (ServiceManager.Features.IsAvailable("Projects")) {
				cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.LoadLastProject, StartPageLoadLastProject));
			}

			if (ServiceManager.Features.IsAvailable("DataComparerToolBehavior")) {
				cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.ShowDataComparison, StartPageShowDataComparisonWizard));
			}
			if (ServiceManager.Features.IsAvailable("SchemaComparerToolBehavior")) {
				cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.ShowSchemaComparison, StartPageShowSchemaComparisonWizard));
			}

			if (ServiceManager.Features.IsAvailable("QueryBuilderApplication")) {
				cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.CreateNewQuery, StartPageCreateQuery));
			} else {
				cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.CreateNewSql, StartPageCreateSql));
			}
			cbStart.Properties.Items.Add(new StartupActionItem(StartupAction.ShowEmptyEnvironment, StartPageShowEmpty));

			this.chkSendStatistics.Visible = ServiceManager.Features.IsAvailable("Analytics");
			// Preselects the first entry (show start page) until LoadToControls selects the stored
			// action.
			cbStart.SelectedIndex = 0;
		}

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region properties

		public override IEnumerable<string> SearchExclusions {
			get { return SearchExclusionsList; }
		}

		#endregion

		#region public methods

		public override void LoadToControls() {
			base.LoadToControls();

			// The edits opened here stay open until ApplyChanges commits them or DiscardChanges
			// drops them.
			m_Shell = ServiceManager.Options.StartEditGroup("Shell");
			m_ServerDescribing = ServiceManager.Options.StartEditGroup("ServerDescribing");

			// Values are unboxed with direct casts, so an option stored with a different type
			// throws InvalidCastException.
			this.chkCheckUpdatesOnStartup.Checked = (bool)m_Shell.GetValue("CheckUpdatesOnStartup");
			this.chkShowStatusBar.Checked = (bool)m_Shell.GetValue("ShowStatusBar");
			this.chkShowSplash.Checked = (bool)m_Shell.GetValue("ShowSplash");

			// The caption and note come from the option's own metadata, looked up by Id; First
			// throws if the metadata lacks that Id. The note is hidden when the description is
			// empty.
			if (m_ServerDescribing.IsOptionSupported("AllowUncommittedObjectsDiscovery")) {
				this.chkReadUncommitted.Visible = true;
				this.chkReadUncommitted.Checked = m_ServerDescribing.GetValue<bool>("AllowUncommittedObjectsDiscovery");
				OptionInfo optionInfo = OptionGroupInfo.FromType(m_ServerDescribing.GetType()).Options.First(option => option.Id == "AllowUncommittedObjectsDiscovery");
				this.chkReadUncommitted.Properties.Caption = optionInfo.Name;
				this.lbReadUncommitted.Text = optionInfo.Description;
				this.lbReadUncommitted.Visible = !string.IsNullOrEmpty(this.lbReadUncommitted.Text);
			}

			// When the option is unsupported, the check box keeps its designer state.
			if (m_Shell.IsOptionSupported("AnalyticsEnabled")) {
				this.chkSendStatistics.Checked = (bool)m_Shell.GetValue("AnalyticsEnabled");
			}

			this.edWindowMenuItemsCount.Value = (int)m_Shell.GetValue("WindowMenuItemsCount");
			this.edMruItemsCount.Value = (int)m_Shell.GetValue("MruItemsCount");
			this.chkMainFormSkin.Checked = (bool)m_Shell.GetValue("EnableFormSkins");
			this.chkEnableMenuAnimation.Checked = (bool)m_Shell.GetValue("EnableMenuAnimation");
			// Each item's style is compared with the stored one and the first match is selected;
			// with no match the selection is left unchanged.
			VisualStyle style = (VisualStyle)m_Shell.GetValue("VisualStyle");
			for (int i = 0; i < cbSkin.Properties.Items.Count; ++i) {
				if (((VisualStyleItem)cbSkin.Properties.Items[i]).Style == style) {
					cbSkin.SelectedIndex = i;
					break;
				}
			}

			// With one entry or none there is nothing to choose, so both controls are disabled.
			// Returning here skips only the startup action, since it is loaded last.
			if (this.cbStart.Properties.Items.Count <= 1) {
				this.cbStart.Enabled = false;
				this.lbStart.Enabled = false;
				return;
			}

			StartupAction startupAction = (StartupAction)m_Shell.GetValue("StartupAction");
			int j = 0;
			// If no item matches, j ends equal to Count. For example, a stored ShowDataComparison
			// whose feature is now unavailable has no entry.
			for (; j < cbStart.Properties.Items.Count; ++j) {
				if (((StartupActionItem)cbStart.Properties.Items[j]).Action == startupAction) {
					break;
				}
			}
			if (j < cbStart.Properties.Items.Count) {
				cbStart.SelectedIndex = j;
			} else {
				// An index of -1 clears the selection, and ApplyChanges then leaves the stored
				// StartupAction untouched.
				cbStart.SelectedIndex = -1;
			}
		}

		public override void ApplyChanges() {
			base.ApplyChanges();

			if (m_Shell.IsOptionSupported("AnalyticsEnabled")) {
				m_Shell.SetValue("AnalyticsEnabled", this.chkSendStatistics.Checked);
			}

			// The value is written and tracked only when it actually changed, so toggling twice
			// without a net change sends no event. The ?. skips tracking when no analytics service
			// exists.
			if (m_ServerDescribing.IsOptionSupported("AllowUncommittedObjectsDiscovery") &&
				m_ServerDescribing.GetValue<bool>("AllowUncommittedObjectsDiscovery") != chkReadUncommitted.Checked) {
				m_ServerDescribing.SetValue("AllowUncommittedObjectsDiscovery", chkReadUncommitted.Checked);
				ServiceManager.Analytics?.Track("AllowUncommittedObjectsDiscovery", new { Checked = chkReadUncommitted.Checked });
			}
			m_Shell.SetValue("CheckUpdatesOnStartup", this.chkCheckUpdatesOnStartup.Checked);
			m_Shell.SetValue("ShowStatusBar", this.chkShowStatusBar.Checked);
			m_Shell.SetValue("ShowSplash", this.chkShowSplash.Checked);

			int val1 = Convert.ToInt32(this.edWindowMenuItemsCount.Value);
			int val2 = Convert.ToInt32(this.edMruItemsCount.Value);
			// Both counts are written only when both lie in 1 to 24. For example, 30 and 5 write
			// neither value.
			if ((val1 >= 1) && (val1 <= 24) && (val2 >= 1) && (val2 <= 24)) {
				m_Shell.SetValue("WindowMenuItemsCount", val1);
				m_Shell.SetValue("MruItemsCount", val2);
			}
			// A disabled combo means the startup choice was never loaded, so nothing is written.
			if (cbStart.Enabled) {
				StartupAction? startupAction = null;
				var selectedIndex = cbStart.SelectedIndex;
				if (selectedIndex >= 0 && selectedIndex < cbStart.Properties.Items.Count) {
					startupAction = ((StartupActionItem)cbStart.Properties.Items[selectedIndex]).Action;
				}

				if (startupAction != null) {
					m_Shell.SetValue("StartupAction", startupAction.Value);
					// Activating the last active window is turned on only for None or
					// LoadLastProject and turned off for every other action.
					ServiceManager.Options.SetValue("RestoreDocuments", "ActivateLastActiveWindow", startupAction.Value == StartupAction.None || startupAction.Value == StartupAction.LoadLastProject);
				}
			}
			// SelectedItem is null if no style was ever matched or chosen; the stored style is then
			// left as it was.
			VisualStyleItem styleItem = cbSkin.SelectedItem as VisualStyleItem;
			if (styleItem != null) {
				m_Shell.SetValue("VisualStyle", styleItem.Style);
			}
			m_Shell.SetValue("EnableFormSkins", this.chkMainFormSkin.Checked);
			m_Shell.SetValue("EnableMenuAnimation", this.chkEnableMenuAnimation.Checked);

			// Both groups are committed only after all SetValue calls above.
			ServiceManager.Options.FinishEditGroup("Shell", true);
			ServiceManager.Options.FinishEditGroup("ServerDescribing", true);
		}

		/// <summary>
		/// Passing false ends both edits and drops every value set since StartEditGroup.
		/// </summary>
		public override void DiscardChanges() {
			base.DiscardChanges();

			ServiceManager.Options.FinishEditGroup("Shell", false);
			ServiceManager.Options.FinishEditGroup("ServerDescribing", false);
		}

		/// <summary>
		/// Parses Text rather than Value, so text that has been typed but not yet committed is
		/// checked too. A parse failure (for example, empty text throws FormatException) or a count
		/// outside 1 to 24 ends as a MessageException with InvalidMruCount; both counts share that
		/// message.
		/// </summary>
		public override bool ValidateControls() {
			bool result = base.ValidateControls();
			try {
				Int32 windowMenuItemsCount = Convert.ToInt32(edWindowMenuItemsCount.Text);
				if (windowMenuItemsCount < 1 || windowMenuItemsCount > 24) {
					throw new MessageException(InvalidMruCount);
				}

				Int32 mruItemsCount = Convert.ToInt32(edMruItemsCount.Text);
				if (mruItemsCount < 1 || mruItemsCount > 24) {
					throw new MessageException(InvalidMruCount);
				}
			} catch (Exception) {
				throw new MessageException(InvalidMruCount);
			}

			return result;
		}

		#endregion

		#region private: components

		private DevExpress.XtraEditors.LabelControl lbStart;
		private DevExpress.XtraEditors.ComboBoxEdit cbStart;
		private DevExpress.XtraEditors.LabelControl lbSkin;
		private DevExpress.XtraEditors.ComboBoxEdit cbSkin;
		private DevExpress.XtraEditors.CheckEdit chkMainFormSkin;
		private DevExpress.XtraEditors.CheckEdit chkEnableMenuAnimation;
		private DevExpress.XtraEditors.LabelControl lbEnvironmetSettingsLine;
		private DevExpress.XtraEditors.LabelControl lbRecentlyUsed;
		private DevExpress.XtraEditors.CheckEdit chkSendStatistics;
		private DevExpress.XtraEditors.CheckEdit chkShowStatusBar;
		private DevExpress.XtraEditors.CheckEdit chkShowSplash;
		private DevExpress.XtraEditors.LabelControl lbDisplayWindows;
		private DevExpress.XtraEditors.SpinEdit edWindowMenuItemsCount;
		private DevExpress.XtraEditors.SpinEdit edMruItemsCount;
		private DevExpress.XtraEditors.LabelControl lbMenuItems;
		private DevExpress.XtraEditors.LabelControl lbDisplayRecent;
		private DevExpress.XtraEditors.CheckEdit chkCheckUpdatesOnStartup;
		private DevExpress.XtraEditors.LabelControl lbSettingsPan;
		private DevExpress.XtraEditors.CheckEdit chkReadUncommitted;
		private Devart.Windows.Forms.XtraEditors.DLabelControl lbReadUncommitted;
		private System.Windows.Forms.TableLayoutPanel layoutPanel;

		/// <summary>
		/// Startup combo item: it pairs an action with its localized label, and ToString supplies
		/// the text the combo displays.
		/// </summary>
		private class StartupActionItem {
			private readonly string m_localizedName;
			private StartupAction m_action;

			public StartupActionItem(StartupAction action, string localizedName) {
				this.Action = action;
				m_localizedName = localizedName;
			}

			public StartupAction Action {
				get { return m_action; }
				private set { m_action = value; }
			}

			public override string ToString() {
				return m_localizedName;
			}
		}

		/// <summary>
		/// Skin combo item: it pairs a visual style with its display name, which ToString returns
		/// for the combo to show.
		/// </summary>
		private class VisualStyleItem {
			private string m_text;
			private VisualStyle m_style;

			public VisualStyleItem(string text, VisualStyle style) {
				this.Text = text;
				this.Style = style;
			}

			public string Text {
				get { return m_text; }
				private set { m_text = value; }
			}

			public VisualStyle Style {
				get { return m_style; }
				private set { m_style = value; }
			}

			public override string ToString() {
				return this.Text;
			}
		}

		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lbSettingsPan = new DevExpress.XtraEditors.LabelControl();
			this.lbSkin = new DevExpress.XtraEditors.LabelControl();
			this.cbSkin = new DevExpress.XtraEditors.ComboBoxEdit();
			this.chkMainFormSkin = new DevExpress.XtraEditors.CheckEdit();
			this.chkEnableMenuAnimation = new DevExpress.XtraEditors.CheckEdit();
			this.lbEnvironmetSettingsLine = new DevExpress.XtraEditors.LabelControl();
			this.lbStart = new DevExpress.XtraEditors.LabelControl();
			this.cbStart = new DevExpress.XtraEditors.ComboBoxEdit();
			this.chkCheckUpdatesOnStartup = new DevExpress.XtraEditors.CheckEdit();
			this.chkShowSplash = new DevExpress.XtraEditors.CheckEdit();
			this.chkShowStatusBar = new DevExpress.XtraEditors.CheckEdit();
			this.lbDisplayWindows = new DevExpress.XtraEditors.LabelControl();
			this.edWindowMenuItemsCount = new DevExpress.XtraEditors.SpinEdit();
			this.lbMenuItems = new DevExpress.XtraEditors.LabelControl();
			this.lbDisplayRecent = new DevExpress.XtraEditors.LabelControl();
			this.edMruItemsCount = new DevExpress.XtraEditors.SpinEdit();
			this.lbRecentlyUsed = new DevExpress.XtraEditors.LabelControl();
			this.chkSendStatistics = new DevExpress.XtraEditors.CheckEdit();
			this.chkReadUncommitted = new DevExpress.XtraEditors.CheckEdit();
			this.lbReadUncommitted = new Devart.Windows.Forms.XtraEditors.DLabelControl();
			this.layoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMainFormSkin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCheckUpdatesOnStartup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowSplash.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowStatusBar.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edWindowMenuItemsCount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edMruItemsCount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSendStatistics.Properties)).BeginInit();
			this.SuspendLayout();
#pragma warning disable 612, 618
			// 
			// layoutPanel
			// 
			this.layoutPanel.ColumnCount = 3;
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanel.Controls.Add(this.lbSettingsPan, 0, 0);
			this.layoutPanel.Controls.Add(this.lbSkin, 0, 1);
			this.layoutPanel.Controls.Add(this.cbSkin, 1, 1);
			this.layoutPanel.Controls.Add(this.chkMainFormSkin, 0, 2);
			this.layoutPanel.Controls.Add(this.chkEnableMenuAnimation, 0, 3);
			this.layoutPanel.Controls.Add(this.lbEnvironmetSettingsLine, 0, 4);
			this.layoutPanel.Controls.Add(this.lbStart, 0, 5);
			this.layoutPanel.Controls.Add(this.cbStart, 1, 5);
			this.layoutPanel.Controls.Add(this.chkSendStatistics, 0, 6);
			this.layoutPanel.Controls.Add(this.chkCheckUpdatesOnStartup, 0, 7);
			this.layoutPanel.Controls.Add(this.chkShowSplash, 0, 8);
			this.layoutPanel.Controls.Add(this.chkShowStatusBar, 0, 9);
			this.layoutPanel.Controls.Add(this.lbDisplayWindows, 0, 10);
			this.layoutPanel.Controls.Add(this.edWindowMenuItemsCount, 1, 10);
			this.layoutPanel.Controls.Add(this.lbMenuItems, 2, 10);
			this.layoutPanel.Controls.Add(this.lbDisplayRecent, 0, 11);
			this.layoutPanel.Controls.Add(this.edMruItemsCount, 1, 11);
			this.layoutPanel.Controls.Add(this.lbRecentlyUsed, 2, 11);
			this.layoutPanel.Controls.Add(this.chkReadUncommitted, 0, 12);
			this.layoutPanel.Controls.Add(this.lbReadUncommitted, 0, 13);
			this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanel.Location = new System.Drawing.Point(0, 0);
			this.layoutPanel.Name = "layoutPanel";
			this.layoutPanel.RowCount = 14;
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanel.Size = new System.Drawing.Size(558, 378);
			this.layoutPanel.TabIndex = 0;
			// 
			// lbSettingsPan
			// 
			this.lbSettingsPan.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.lbSettingsPan.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbSettingsPan.Appearance.Options.UseFont = true;
			this.lbSettingsPan.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.layoutPanel.SetColumnSpan(this.lbSettingsPan, 3);
			this.lbSettingsPan.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
			this.lbSettingsPan.LineVisible = true;
			this.lbSettingsPan.Location = new System.Drawing.Point(2, 0);
			this.lbSettingsPan.Margin = new System.Windows.Forms.Padding(2, 0, 0, 8);
			this.lbSettingsPan.Name = "lbSettingsPan";
			this.lbSettingsPan.Size = new System.Drawing.Size(558, 13);
			this.lbSettingsPan.TabIndex = 0;
			this.lbSettingsPan.Text = "Visual Settings";
			// 
			// lbSkin
			// 
			this.lbSkin.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbSkin.Location = new System.Drawing.Point(10, 21);
			this.lbSkin.Margin = new System.Windows.Forms.Padding(10, 0, 0, 4);
			this.lbSkin.Name = "lbSkin";
			this.lbSkin.Size = new System.Drawing.Size(23, 13);
			this.lbSkin.TabIndex = 1;
			this.lbSkin.Text = "&Skin:";
			// 
			// cbSkin
			// 
			this.layoutPanel.SetColumnSpan(this.cbSkin, 2);
			this.cbSkin.Location = new System.Drawing.Point(8, 38);
			this.cbSkin.Margin = new System.Windows.Forms.Padding(16, 0, 0, 0);
			this.cbSkin.Name = "cbSkin";
			this.cbSkin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSkin.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbSkin.Size = new System.Drawing.Size(200, 20);
			this.cbSkin.TabIndex = 2;
			// 
			// chkMainFormSkin
			// 
			this.layoutPanel.SetColumnSpan(this.chkMainFormSkin, 3);
			this.chkMainFormSkin.Location = new System.Drawing.Point(8, 66);
			this.chkMainFormSkin.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.chkMainFormSkin.Name = "chkMainFormSkin";
			this.chkMainFormSkin.Properties.AutoWidth = true;
			this.chkMainFormSkin.Properties.Caption = "Enable &forms skin";
			this.chkMainFormSkin.Size = new System.Drawing.Size(125, 19);
			this.chkMainFormSkin.TabIndex = 3;
			// 
			// chkEnableMenuAnimation
			// 
			this.layoutPanel.SetColumnSpan(this.chkEnableMenuAnimation, 3);
			this.chkEnableMenuAnimation.Location = new System.Drawing.Point(8, 66);
			this.chkEnableMenuAnimation.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.chkEnableMenuAnimation.Name = "chkEnableMenuAnimation";
			this.chkEnableMenuAnimation.Properties.AutoWidth = true;
			this.chkEnableMenuAnimation.Properties.Caption = "Enable &menu animation";
			this.chkEnableMenuAnimation.Size = new System.Drawing.Size(125, 19);
			this.chkEnableMenuAnimation.TabIndex = 4;
			this.chkEnableMenuAnimation.Visible = Devart.Windows.Environment.OperatingSystem.Local.Emulation == Emulation.None;
			// 
			// lbEnvironmetSettingsLine
			// 
			this.lbEnvironmetSettingsLine.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.lbEnvironmetSettingsLine.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbEnvironmetSettingsLine.Appearance.Options.UseFont = true;
			this.lbEnvironmetSettingsLine.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.layoutPanel.SetColumnSpan(this.lbEnvironmetSettingsLine, 3);
			this.lbEnvironmetSettingsLine.LineVisible = true;
			this.lbEnvironmetSettingsLine.Location = new System.Drawing.Point(2, 101);
			this.lbEnvironmetSettingsLine.Margin = new System.Windows.Forms.Padding(2, 16, 0, 8);
			this.lbEnvironmetSettingsLine.Name = "lbEnvironmetSettingsLine";
			this.lbEnvironmetSettingsLine.Size = new System.Drawing.Size(558, 14);
			this.lbEnvironmetSettingsLine.TabIndex = 5;
			this.lbEnvironmetSettingsLine.Text = "Environment Settings";
			// 
			// lbStart
			// 
			this.lbStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbStart.Location = new System.Drawing.Point(10, 124);
			this.lbStart.Margin = new System.Windows.Forms.Padding(10, 0, 0, 4);
			this.lbStart.Name = "lbStart";
			this.lbStart.Size = new System.Drawing.Size(53, 13);
			this.lbStart.TabIndex = 6;
			this.lbStart.Text = "At start&up:";
			// 
			// cbStart
			// 
			this.layoutPanel.SetColumnSpan(this.cbStart, 2);
			this.cbStart.Location = new System.Drawing.Point(79, 123);
			this.cbStart.Margin = new System.Windows.Forms.Padding(16, 0, 0, 0);
			this.cbStart.Name = "cbStart";
			this.cbStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbStart.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbStart.Size = new System.Drawing.Size(200, 20);
			this.cbStart.TabIndex = 7;
			// 
			// chkCheckUpdatesOnStartup
			// 
			this.layoutPanel.SetColumnSpan(this.chkCheckUpdatesOnStartup, 3);
			this.chkCheckUpdatesOnStartup.Location = new System.Drawing.Point(8, 151);
			this.chkCheckUpdatesOnStartup.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.chkCheckUpdatesOnStartup.Name = "chkCheckUpdatesOnStartup";
			this.chkCheckUpdatesOnStartup.Properties.AutoWidth = true;
			this.chkCheckUpdatesOnStartup.Properties.Caption = "&Check for updates at startup once a week";
			this.chkCheckUpdatesOnStartup.Size = new System.Drawing.Size(209, 19);
			this.chkCheckUpdatesOnStartup.TabIndex = 9;
			// 
			// chkSendStatistics
			// 
			this.layoutPanel.SetColumnSpan(this.chkSendStatistics, 3);
			this.chkSendStatistics.Location = new System.Drawing.Point(16, 145);
			this.chkSendStatistics.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.chkSendStatistics.Name = "chkSendStatistics";
			this.chkSendStatistics.Properties.AutoWidth = true;
			this.chkSendStatistics.Properties.Caption = "&Allow sending anonymous usage statistics. It helps us improve the product";
			this.chkSendStatistics.Size = new System.Drawing.Size(352, 19);
			this.chkSendStatistics.TabIndex = 8;
			// 
			// chkShowSplash
			// 
			this.layoutPanel.SetColumnSpan(this.chkShowSplash, 3);
			this.chkShowSplash.Location = new System.Drawing.Point(8, 178);
			this.chkShowSplash.Margin = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.chkShowSplash.Name = "chkShowSplash";
			this.chkShowSplash.Properties.AutoWidth = true;
			this.chkShowSplash.Properties.Caption = "Show s&plash screen on startup";
			this.chkShowSplash.Size = new System.Drawing.Size(169, 19);
			this.chkShowSplash.TabIndex = 10;
			// 
			// chkShowStatusBar
			// 
			this.layoutPanel.SetColumnSpan(this.chkShowStatusBar, 3);
			this.chkShowStatusBar.Location = new System.Drawing.Point(8, 205);
			this.chkShowStatusBar.Margin = new System.Windows.Forms.Padding(8, 8, 0, 16);
			this.chkShowStatusBar.Name = "chkShowStatusBar";
			this.chkShowStatusBar.Properties.AutoWidth = true;
			this.chkShowStatusBar.Properties.Caption = "Show status &bar";
			this.chkShowStatusBar.Size = new System.Drawing.Size(100, 19);
			this.chkShowStatusBar.TabIndex = 11;
			// 
			// lbDisplayWindows
			// 
			this.lbDisplayWindows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbDisplayWindows.Location = new System.Drawing.Point(10, 243);
			this.lbDisplayWindows.Margin = new System.Windows.Forms.Padding(10, 0, 4, 8);
			this.lbDisplayWindows.Name = "lbDisplayWindows";
			this.lbDisplayWindows.Size = new System.Drawing.Size(34, 13);
			this.lbDisplayWindows.TabIndex = 12;
			this.lbDisplayWindows.Text = "Display";
			// 
			// edWindowMenuItemsCount
			// 
			this.edWindowMenuItemsCount.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.edWindowMenuItemsCount.Location = new System.Drawing.Point(63, 240);
			this.edWindowMenuItemsCount.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.edWindowMenuItemsCount.Name = "edWindowMenuItemsCount";
			this.edWindowMenuItemsCount.Properties.Mask.EditMask = "#0";
			this.edWindowMenuItemsCount.Properties.Mask.ShowPlaceHolders = false;
			this.edWindowMenuItemsCount.Properties.MaxValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
			this.edWindowMenuItemsCount.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.edWindowMenuItemsCount.Size = new System.Drawing.Size(40, 20);
			this.edWindowMenuItemsCount.TabIndex = 13;
			// 
			// lbMenuItems
			// 
			this.lbMenuItems.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbMenuItems.Location = new System.Drawing.Point(107, 243);
			this.lbMenuItems.Margin = new System.Windows.Forms.Padding(4, 0, 0, 8);
			this.lbMenuItems.Name = "lbMenuItems";
			this.lbMenuItems.Size = new System.Drawing.Size(104, 13);
			this.lbMenuItems.TabIndex = 14;
			this.lbMenuItems.Text = "&items in window menu";
			// 
			// lbDisplayRecent
			// 
			this.lbDisplayRecent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbDisplayRecent.Location = new System.Drawing.Point(10, 271);
			this.lbDisplayRecent.Margin = new System.Windows.Forms.Padding(10, 0, 4, 0);
			this.lbDisplayRecent.Name = "lbDisplayRecent";
			this.lbDisplayRecent.Size = new System.Drawing.Size(34, 13);
			this.lbDisplayRecent.TabIndex = 15;
			this.lbDisplayRecent.Text = "Display";
			// 
			// edMruItemsCount
			// 
			this.edMruItemsCount.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.edMruItemsCount.Location = new System.Drawing.Point(63, 268);
			this.edMruItemsCount.Margin = new System.Windows.Forms.Padding(0);
			this.edMruItemsCount.Name = "edMruItemsCount";
			this.edMruItemsCount.Properties.Mask.EditMask = "#0";
			this.edMruItemsCount.Properties.Mask.ShowPlaceHolders = false;
			this.edMruItemsCount.Properties.MaxValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
			this.edMruItemsCount.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.edMruItemsCount.Size = new System.Drawing.Size(40, 20);
			this.edMruItemsCount.TabIndex = 16;
			// 
			// lbRecentlyUsed
			// 
			this.lbRecentlyUsed.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbRecentlyUsed.Location = new System.Drawing.Point(107, 271);
			this.lbRecentlyUsed.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lbRecentlyUsed.Name = "lbRecentlyUsed";
			this.lbRecentlyUsed.Size = new System.Drawing.Size(120, 13);
			this.lbRecentlyUsed.TabIndex = 17;
			this.lbRecentlyUsed.Text = "items in &recently used list";
			// 
			// chkReadUncommitted
			// 
			this.layoutPanel.SetColumnSpan(this.chkReadUncommitted, 3);
			this.chkReadUncommitted.Margin = new System.Windows.Forms.Padding(8, 16, 0, 0);
			this.chkReadUncommitted.Name = "chkReadUncommitted";
			this.chkReadUncommitted.Properties.AutoWidth = true;
			this.chkReadUncommitted.Properties.Caption = "Allow uncommitted objects &discovery (experimental)";
			this.chkReadUncommitted.TabIndex = 18;
			this.chkReadUncommitted.Visible = false;
			// 
			// lbReadUncommitted
			// 
			this.layoutPanel.SetColumnSpan(this.lbReadUncommitted, this.layoutPanel.ColumnCount);
			this.lbReadUncommitted.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			this.lbReadUncommitted.Name = "lbReadUncommitted";
			this.lbReadUncommitted.Text = "This option works on SQL Server 2005 or higher";
			this.lbReadUncommitted.Visible = false;
			this.lbReadUncommitted.Margin = new System.Windows.Forms.Padding(8, 4, 0, 0);
			this.lbReadUncommitted.Image = (ImageResource)new ImageDescriptor(22);
			// 
			// AppEnvGeneralOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutPanel);
			this.Name = "AppEnvGeneralOptions";
			this.Size = new System.Drawing.Size(558, 378);
			this.layoutPanel.ResumeLayout(false);
			this.layoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbSkin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMainFormSkin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCheckUpdatesOnStartup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowSplash.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowStatusBar.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edWindowMenuItemsCount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edMruItemsCount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSendStatistics.Properties)).EndInit();
			this.ResumeLayout(false);
		}

#pragma warning restore 612, 618

		/// <summary>
		/// Replaces designer captions with StudioRes resource strings. LoadToControls may later
		/// overwrite the uncommitted-discovery caption with the option's metadata name.
		/// </summary>
		private void InitializeTexts() {
			this.lbMenuItems.Text = StudioRes.AppEnvGeneralOptions_lbMenuItems_Text;
			this.lbRecentlyUsed.Text = StudioRes.AppEnvGeneralOptions_lbRecentlyUsed_Text;
			this.lbDisplayWindows.Text = StudioRes.AppEnvGeneralOptions_lbDisplayWindows_Text;
			this.lbDisplayRecent.Text = StudioRes.AppEnvGeneralOptions_lbDisplayRecent_Text;
			this.lbStart.Text = StudioRes.AppEnvGeneralOptions_lbStart_Text;
			this.lbSettingsPan.Text = StudioRes.AppEnvGeneralOptions_lbSettingsPan_Text;
			this.lbEnvironmetSettingsLine.Text = StudioRes.AppEnvGeneralOptions_lbEnvironmetSettingsLine_Text;
			this.lbSkin.Text = StudioRes.AppEnvGeneralOptions_lbSkin_Text;
			this.chkMainFormSkin.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkMainFormSkin_Properties_Caption;
			this.chkCheckUpdatesOnStartup.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkCheckUpdatesOnStartup_Properties_Caption;
			this.chkShowSplash.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkShowSplash_Properties_Caption;
			this.chkShowStatusBar.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkShowStatusBar_Properties_Caption;
			this.chkSendStatistics.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkSendStatistics_Properties_Caption;
			this.chkEnableMenuAnimation.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkEnableMenuAnimation_Properties_Caption;
			this.chkReadUncommitted.Properties.Caption = StudioRes.AppEnvGeneralOptions_chkReadUncommitted_Properties_Caption;
		}
	}
}
