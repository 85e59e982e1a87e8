/*
 * Editor control for an Oracle profile that adds a single password tab to the base tab control.
 * The tab is created in InitializeComponent, titled from OracleSR and registered with the base
 * under the key "PageOptions". CreateObjectEditor supplies the editor object that backs this
 * control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Devart.SytaTor.Security;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Windows.Forms;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    internal class OracleProfileSecurityEditor : DbSecurityEditorControl
    {
        private IContainer components;
        private XtraTabPage tpPassword;

        public OracleProfileSecurityEditor(IIocContainer iocContainer, ISecurityManager manager)
            : base(iocContainer, manager)
        {
            // Creates tpPassword, so it must run before the tab is titled and registered.
            InitializeComponent();
            tpPassword.Text = Devart.SytaTor.Oracle.OracleSR.SecurityEditorPasswordTitle;
            RegisterTabPage("PageOptions", 1407, tpPassword);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fully qualified name is needed: inside this class the short name
        /// OracleProfileSecurityEditor would mean this control itself. The editor gets the Oracle
        /// provider's container, this control's security manager and a link back to this control.
        /// </summary>
        protected override DbSecurityEditor CreateObjectEditor()
        {
            return new Devart.SytaTor.Security.Oracle.OracleProfileSecurityEditor(ServiceManager.GetContainer(Constants.OracleProviderId))
            {
                SecurityManager = securityManager,
                EditorControl = this
            };
        }

        private void InitializeComponent()
        {
            tpPassword = new XtraTabPage();
            tpPassword.SuspendLayout();
            SuspendLayout();
            tabControl.ShowTabHeader = DefaultBoolean.Default;
            tabControl.TabPages.AddRange(new XtraTabPage[1]
            {
                tpPassword
            });
            tpPassword.AutoScroll = true;
            tpPassword.Name = "tpPassword";
            tpPassword.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OracleProfileSecurityEditor";
            tpPassword.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
