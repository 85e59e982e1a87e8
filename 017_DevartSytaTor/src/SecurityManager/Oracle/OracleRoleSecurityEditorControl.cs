/*
 * Editor control for an Oracle role with three tabs: roles, system privileges and object
 * privileges, each registered with the base under its own key. UpdateTabPages shows the base's
 * general tab only for objects that are not principal groups. IsClearSelectionNeeded adds the
 * roles page to the pages the base already clears, and CreateObjectEditor builds the role editor
 * object behind this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Security;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Windows.Forms;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    internal class OracleRoleSecurityEditorControl : DbSecurityEditorControl
    {
        private IContainer components;
        private XtraTabPage tpRole;
        private XtraTabPage tpSystem;
        private XtraTabPage tpObject;

        public OracleRoleSecurityEditorControl(IIocContainer iocContainer, ISecurityManager manager)
            : base(iocContainer, manager)
        {
            // Creates the three tab pages, so it must run before they are titled and registered.
            InitializeComponent();
            tpSystem.Text = Devart.SytaTor.Oracle.OracleSR.SecurityEditorSystemPrivilegesTitle;
            tpRole.Text = Devart.SytaTor.Oracle.OracleSR.SecurityEditorRoleTitle;
            tpObject.Text = Devart.SytaTor.Oracle.OracleSR.SecurityEditorObjectPrivilegesTitle;
            commandHelper = new CommandTargetHelper();
            RegisterTabPage("PageRoles", 1403, tpRole);
            RegisterTabPage("SystemPrivileges", 1401, tpSystem);
            RegisterTabPage("ObjectPrivileges", 1406, tpObject);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Contains checks keep the general tab from being inserted twice or removed when it is
        /// absent. For example, an ordinary role gets tpGeneral back at index 0, while a
        /// DbPrincipalGroup has it removed.
        /// </summary>
        public override void UpdateTabPages(DbObject dbObject)
        {
            base.UpdateTabPages(dbObject);
            bool flag = dbObject is DbPrincipalGroup;
            if (!(dbObject is DbPrincipalGroup) && !tabControl.TabPages.Contains(tpGeneral))
                tabControl.TabPages.Insert(0, tpGeneral);
            if (flag && tabControl.TabPages.Contains(tpGeneral))
                tabControl.TabPages.Remove(tpGeneral);
        }

        /// <summary>
        /// Fully qualified so the editor comes from Devart.SytaTor.Security.Oracle and not from
        /// this namespace.
        /// </summary>
        protected override DbSecurityEditor CreateObjectEditor()
        {
            return new Devart.SytaTor.Security.Oracle.OracleRoleSecurityEditor(ServiceManager.GetContainer(Constants.OracleProviderId))
            {
                SecurityManager = securityManager,
                EditorControl = this
            };
        }

        /// <summary>
        /// Returns true when the base asks for clearing or when the page's Tag text is "PageRoles",
        /// the key tpRole is registered under.
        /// </summary>
        protected override bool IsClearSelectionNeeded(XtraTabPage page)
        {
            if (base.IsClearSelectionNeeded(page))
                return true;
            return ((Control)page).Tag.ToString() == "PageRoles";
        }

        private void InitializeComponent()
        {
            tpRole = new XtraTabPage();
            tpSystem = new XtraTabPage();
            tpObject = new XtraTabPage();
            tpRole.SuspendLayout();
            tpSystem.SuspendLayout();
            tpObject.SuspendLayout();
            SuspendLayout();
            tabControl.ShowTabHeader = DefaultBoolean.Default;
            tabControl.TabPages.AddRange(new XtraTabPage[3]
            {
                tpRole,
                tpSystem,
                tpObject
            });
            tpRole.AutoScroll = true;
            tpRole.Name = "tpRole";
            tpRole.TabIndex = 1;
            tpSystem.AutoScroll = true;
            tpSystem.Name = "tpSystem";
            tpSystem.TabIndex = 2;
            tpObject.AutoScroll = true;
            tpObject.Name = "tpObject";
            tpObject.TabIndex = 3;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OracleRoleSecurityEditorControl";
            tpRole.ResumeLayout(false);
            tpSystem.ResumeLayout(false);
            tpObject.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
