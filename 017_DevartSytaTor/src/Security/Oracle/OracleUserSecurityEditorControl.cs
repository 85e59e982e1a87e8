/*
 * Provides the tabbed editor control for Oracle users and roles. It adds role, system, object and
 * quota tabs and registers them under the same keys `OraclePrincipalSecurityEditor` uses for its
 * pages. `CreateObjectEditor` builds that editor linked back to this control. `UpdateTabPages`
 * adds or removes the General and Quota tabs depending on whether the object is a principal group.
 */
using System;

using DevExpress.XtraTab;

using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.Security.Oracle
{
	public class OracleUserSecurityEditorControl : DbSecurityEditorControl
	{
		#region Construct
		private XtraTabPage tpRole;
		private XtraTabPage tpSystem;
		private XtraTabPage tpObject;
		private XtraTabPage tpQuota;

		public OracleUserSecurityEditorControl(IIocContainer container, ISecurityManager securityManager)
			: base(container, securityManager)
		{
			InitializeComponent();

			tpSystem.Text = OracleSR.SecurityEditorSystemPrivilegesTitle;
			tpRole.Text = OracleSR.SecurityEditorRoleTitle;
			tpObject.Text = OracleSR.SecurityEditorObjectPrivilegesTitle;
			tpQuota.Text = OracleSR.SecurityEditorQuotaTitle;

			commandHelper = new CommandTargetHelper();

			// The string keys must match the page keys added in `OraclePrincipalSecurityEditor`.
			RegisterTabPage("PageRoles", 1403, tpRole);
			RegisterTabPage("SystemPrivileges", 1401, tpSystem);
			RegisterTabPage("ObjectPrivileges", 1406, tpObject);
			RegisterTabPage("PageTablespaceQuota", 1402, tpQuota);
		}

		#endregion Construct

		#region Methods

		public override void UpdateTabPages(DbObject dbObject)
		{
			// For a `DbPrincipalGroup`, both the General and Quota tabs are removed. For anything
			// else, General goes back in at index 0 and Quota is appended at the end. The
			// `Contains` checks stop repeated calls from adding a tab twice or removing a missing
			// one.
			bool isGroup = dbObject is DbPrincipalGroup;

			if (!(dbObject is DbPrincipalGroup) && !tabControl.TabPages.Contains(tpGeneral))
			{
				tabControl.TabPages.Insert(0, tpGeneral);
			}

			if (isGroup && tabControl.TabPages.Contains(tpGeneral))
			{
				tabControl.TabPages.Remove(tpGeneral);
			}

			if (!isGroup && !tabControl.TabPages.Contains(tpQuota))
			{
				tabControl.TabPages.Add(tpQuota);
			}

			if (isGroup && tabControl.TabPages.Contains(tpQuota))
			{
				tabControl.TabPages.Remove(tpQuota);
			}
		}

		public override void ShowPrivileges(IDbObject dbObject)
		{
			// The object tab is selected first, so the base call shows privileges on that tab.
			tabControl.SelectedTabPage = tpObject;
			base.ShowPrivileges(dbObject);
		}

		protected override DbSecurityEditor CreateObjectEditor()
		{
			// Each call builds a fresh editor from the Oracle provider's container. The editor
			// shares this control's security manager and points back to this control.
			return new OraclePrincipalSecurityEditor(ServiceManager.GetContainer(Constants.OracleProviderId))
			{
				SecurityManager = securityManager,
				EditorControl = this,
			};
		}

		protected override bool IsClearSelectionNeeded(XtraTabPage previousPage)
		{
			// The selection is also cleared when leaving the tab whose `Tag` reads "PageRoles". A
			// `previousPage` without a `Tag` would throw here.
			return base.IsClearSelectionNeeded(previousPage) || previousPage.Tag.ToString() == "PageRoles";
		}
		#endregion

		#region Initialize Control

		/// <summary>
		/// The four tabs are added after any pages the base already created. Their text is filled
		/// in later by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			tpRole = new XtraTabPage();
			tpSystem = new XtraTabPage();
			tpObject = new XtraTabPage();
			tpQuota = new XtraTabPage();
			tpRole.SuspendLayout();
			tpSystem.SuspendLayout();
			tpObject.SuspendLayout();
			tpQuota.SuspendLayout();
			this.SuspendLayout();

			tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.Default;

			tabControl.TabPages.AddRange(new XtraTabPage[] {
				tpRole,
				tpSystem,
				tpObject,
				tpQuota});

			tpRole.AutoScroll = true;
			tpRole.Name = "tpRole";
			tpRole.TabIndex = 1;
			tpSystem.AutoScroll = true;
			tpSystem.Name = "tpSystem";
			tpSystem.TabIndex = 2;
			tpObject.AutoScroll = true;
			tpObject.Name = "tpObject";
			tpObject.TabIndex = 3;
			tpQuota.AutoScroll = true;
			tpQuota.Name = "tpQuota";
			tpQuota.TabIndex = 4;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OracleUserSecurityEditorControl";
			tpRole.ResumeLayout(false);
			tpSystem.ResumeLayout(false);
			tpObject.ResumeLayout(false);
			tpQuota.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
