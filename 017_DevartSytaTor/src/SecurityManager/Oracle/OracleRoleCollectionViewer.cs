/*
 * Shows Oracle roles as a table with one extra text column, Authentication, filled from each
 * role's PasswordRequired value. Construction builds the column, swaps in its resource caption and
 * then renames it from AuthenticationColumnName.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;

namespace Devart.SytaTor.SecurityManager.Oracle
{
    internal class OracleRoleCollectionViewer : DbObjectCollectionViewer
    {
        private IContainer components;
        private DataColumn colAuthentication;

        public OracleRoleCollectionViewer()
        {
            // Must run before the next steps, which read colAuthentication.
            InitializeComponent();
            LocalizeComponent();
            helpKeyword = OracleSecurityHelpKeywords.RolesPage;
            colAuthentication.ColumnName = AuthenticationColumnName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            colAuthentication = new DataColumn();
            ((ISupportInitialize)dtDbObjects).BeginInit();
            SuspendLayout();
            dtDbObjects.Columns.AddRange(new DataColumn[1]
            {
                colAuthentication
            });
            colAuthentication.Caption = "Authentication";
            colAuthentication.DataType = typeof (string);
            colAuthentication.DefaultValue = string.Empty;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OracleRoleCollectionViewer";
            ((ISupportInitialize)dtDbObjects).EndInit();
            ResumeLayout(false);
        }

        private void LocalizeComponent()
        {
            colAuthentication.Caption = OracleSecurityManagerRes.OracleRoleCollectionViewer_colAuthentication_Caption;
        }

        /// <summary>
        /// The three entries are the name, the object and PasswordRequired, which fills the single
        /// Authentication column added in InitializeComponent.
        /// </summary>
        protected override object[] GetDbObjectRow(DbObject dbObject)
        {
            if (dbObject is OracleRole)
                return new object[3]
                {
                    dbObject.Name,
                    (object) dbObject,
                    ((OracleRole) dbObject).PasswordRequired
                };
            // Objects that are not roles produce no row.
            return null;
        }

        protected static string AuthenticationColumnName = "Authentication";
    }
}
