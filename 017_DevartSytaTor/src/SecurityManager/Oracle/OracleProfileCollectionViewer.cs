/*
 * Shows Oracle profiles as a table, one row per profile with six limit values kept as text. The
 * constructor builds the six columns first, then replaces their captions with resource strings,
 * then renames them from the static name fields. GetDbObjectRow turns each profile into a row that
 * matches that column layout.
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
    /// <summary>
    /// Adds six profile-limit columns to the base viewer's dtDbObjects table.
    /// </summary>
    internal class OracleProfileCollectionViewer : DbObjectCollectionViewer
    {
        /// <summary>
        /// Disposed in Dispose together with this control.
        /// </summary>
        private IContainer components;
        private DataColumn colFailedLoginAttempts;
        private DataColumn colPasswordLifeTime;
        private DataColumn colPasswordLockTime;
        private DataColumn colConnectTime;
        private DataColumn colIdleTime;
        private DataColumn colSessionsPerUser;

        public OracleProfileCollectionViewer()
        {
            // Must run first, because the next steps read the column fields it creates.
            InitializeComponent();
            // Overwrites the literal captions set in InitializeComponent with the resource-file
            // texts.
            LocalizeComponent();
            // Reading this field runs OracleSecurityHelpKeywords' static constructor the first
            // time any viewer does so.
            helpKeyword = OracleSecurityHelpKeywords.ProfilesPage;
            // Static field initializers have already run before this instance constructor, so the
            // name fields hold their values here.
            colFailedLoginAttempts.ColumnName = FailedLoginAttemptsColumnName;
            colPasswordLifeTime.ColumnName = PasswordLifeTimeColumnName;
            colPasswordLockTime.ColumnName = PasswordLockTimeColumnName;
            colConnectTime.ColumnName = ConnectTimeColumnName;
            colIdleTime.ColumnName = IdleTimeColumnName;
            colSessionsPerUser.ColumnName = SessionsPerUserColumnName;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when disposing is false.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every column is a string column whose default is the empty string, so missing values
        /// show as blank text rather than null.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            colFailedLoginAttempts = new DataColumn();
            colPasswordLifeTime = new DataColumn();
            colPasswordLockTime = new DataColumn();
            colConnectTime = new DataColumn();
            colIdleTime = new DataColumn();
            colSessionsPerUser = new DataColumn();
            ((ISupportInitialize)dtDbObjects).BeginInit();
            SuspendLayout();
            dtDbObjects.Columns.AddRange(new DataColumn[6]
            {
                colFailedLoginAttempts,
                colPasswordLifeTime,
                colPasswordLockTime,
                colConnectTime,
                colIdleTime,
                colSessionsPerUser
            });
            colFailedLoginAttempts.DataType = typeof (string);
            colFailedLoginAttempts.DefaultValue = string.Empty;
            colPasswordLifeTime.DataType = typeof (string);
            colPasswordLifeTime.DefaultValue = string.Empty;
            colPasswordLockTime.DataType = typeof (string);
            colPasswordLockTime.DefaultValue = string.Empty;
            colConnectTime.DataType = typeof (string);
            colConnectTime.DefaultValue = string.Empty;
            colIdleTime.DataType = typeof (string);
            colIdleTime.DefaultValue = string.Empty;
            colSessionsPerUser.DataType = typeof (string);
            colSessionsPerUser.DefaultValue = string.Empty;
            colFailedLoginAttempts.Caption = "Login Attempts";
            colPasswordLifeTime.Caption = "Password Life Time";
            colPasswordLockTime.Caption = "Password Lock Time";
            colConnectTime.Caption = "Connect Time";
            colIdleTime.Caption = "Idle Time";
            colSessionsPerUser.Caption = "Sessions Per User";
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OracleProfileCollectionViewer";
            ((ISupportInitialize)dtDbObjects).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Runs after InitializeComponent, so these resource captions replace the literal ones.
        /// </summary>
        private void LocalizeComponent()
        {
            colFailedLoginAttempts.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colFailedLoginAttempts_Caption;
            colPasswordLifeTime.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colPasswordLifeTime_Caption;
            colPasswordLockTime.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colPasswordLockTime_Caption;
            colConnectTime.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colConnectTime_Caption;
            colIdleTime.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colIdleTime_Caption;
            colSessionsPerUser.Caption = OracleSecurityManagerRes.OracleProfileCollectionViewer_colSessionsPerUser_Caption;
        }

        /// <summary>
        /// After the name and the object itself, the six profile values follow in the same order
        /// the columns were added in InitializeComponent; reordering either list shifts values into
        /// the wrong columns.
        /// </summary>
        protected override object[] GetDbObjectRow(DbObject dbObject)
        {
            if (dbObject is OracleProfile)
            {
                OracleProfile oracleProfile = (OracleProfile)dbObject;
                return new object[8]
                {
                    dbObject.Name,
                    (object) dbObject,
                    oracleProfile.FailedLoginAttempts,
                    oracleProfile.PasswordLifeTime,
                    oracleProfile.PasswordLockTime,
                    oracleProfile.ConnectTime,
                    oracleProfile.IdleTime,
                    oracleProfile.SessionsPerUser
                };
            }
            // Any object that is not an OracleProfile gets no row.
            return null;
        }

        /// <summary>
        /// Column names can differ from the captions, for example "Password LifeTime" against the
        /// caption "Password Life Time".
        /// </summary>
        protected static string FailedLoginAttemptsColumnName = "Login Attempts";

        protected static string PasswordLifeTimeColumnName = "Password LifeTime";

        protected static string PasswordLockTimeColumnName = "Lock Time";

        protected static string ConnectTimeColumnName = "Connect Time";

        protected static string IdleTimeColumnName = "Idle Time";

        protected static string SessionsPerUserColumnName = "Sessions Per User";
    }
}
