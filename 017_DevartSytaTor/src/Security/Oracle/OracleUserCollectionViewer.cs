/*
 * Lists Oracle users in a grid. `InitializeComponent` appends eight typed columns to the base
 * table, and `Localize` replaces their captions. The constructor then names the columns after
 * `OracleUser` property names. `GetDbObjectRow` fills each row by position in the same order the
 * columns were added. `Reload` hides or shows the collation column according to what the server
 * reports.
 */
using System.Data;
using System.Drawing;

using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using Devart.SytaTor.SecurityManager.Oracle;

namespace Devart.SytaTor.Security.Oracle
{
	internal class OracleUserCollectionViewer : DbObjectCollectionViewer
	{
		#region Construction

		/// <summary>
		/// Using `nameof` keeps each column name equal to its `OracleUser` property name. `Reload`
		/// finds the grid column by `CollationColumn`, so the two must match.
		/// </summary>
		protected static string AccountStatusColumn = nameof(OracleUser.AccountStatus);
		protected static string DefaultTablespaceColumn = nameof(OracleUser.DefaultTablespace);
		protected static string TemporaryTablespaceColumn = nameof(OracleUser.TemporaryTablespace);
		protected static string ProfileColumn = nameof(OracleUser.Profile);
		protected static string CollationColumn = nameof(OracleUser.Collation);
		protected static string PasswordExpiredColumn = nameof(OracleUser.PasswordExpired);
		protected static string AccountLockedColumn = nameof(OracleUser.AccountLocked);
		protected static string CreatedColumn = nameof(OracleUser.Created);

		private System.ComponentModel.IContainer components;
		private DataColumn colAccountStatus;
		private DataColumn colDefaultTablespace;
		private DataColumn colTemporaryTablespace;
		private DataColumn colProfile;
		private DataColumn colCollation;
		private DataColumn colPasswordExpired;
		private DataColumn colAccountLocked;
		private DataColumn colCreated;

		public OracleUserCollectionViewer()
		{
			// The order matters: `InitializeComponent` creates the columns, `Localize` overwrites
			// their captions, and only then can the names be assigned, because before that the
			// fields are null.
			InitializeComponent();

			Localize();

			helpKeyword = OracleSecurityHelpKeywords.UsersPage;

			colAccountStatus.ColumnName = AccountStatusColumn;
			colDefaultTablespace.ColumnName = DefaultTablespaceColumn;
			colTemporaryTablespace.ColumnName = TemporaryTablespaceColumn;
			colProfile.ColumnName = ProfileColumn;
			colCollation.ColumnName = CollationColumn;
			colPasswordExpired.ColumnName = PasswordExpiredColumn;
			colAccountLocked.ColumnName = AccountLockedColumn;
			colCreated.ColumnName = CreatedColumn;
		}

		#endregion Construction

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public override void Reload(IDbObjectCollection collection)
		{
			base.Reload(collection);
			// Visibility is worked out again on every reload from the server information of that
			// collection. Switching to a server without collation support therefore hides the
			// column.
			dgDbObjectsView.Columns[CollationColumn].Visible =
				collection.ServerInformation.IsPropertySupported("SupportsCollation");
		}

		/// <summary>
		/// Each string column defaults to an empty string and each bool column to false. The table
		/// sits between `BeginInit` and `EndInit` while the columns are added, and the English
		/// captions set here are later replaced by `Localize`.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			colAccountStatus = new DataColumn();
			colDefaultTablespace = new DataColumn();
			colTemporaryTablespace = new DataColumn();
			colProfile = new DataColumn();
			colCollation = new DataColumn();
			colPasswordExpired = new DataColumn();
			colAccountLocked = new DataColumn();
			colCreated = new DataColumn();
			((System.ComponentModel.ISupportInitialize)(dtDbObjects)).BeginInit();
			this.SuspendLayout();

			dtDbObjects.Columns.AddRange(new DataColumn[] {
				colAccountStatus,
				colDefaultTablespace,
				colTemporaryTablespace,
				colProfile,
				colCollation,
				colPasswordExpired,
				colAccountLocked,
				colCreated});

			colAccountStatus.DataType = typeof(string);
			colAccountStatus.DefaultValue = string.Empty;
			colDefaultTablespace.DataType = typeof(string);
			colDefaultTablespace.DefaultValue = string.Empty;
			colTemporaryTablespace.DataType = typeof(string);
			colTemporaryTablespace.DefaultValue = string.Empty;
			colProfile.DataType = typeof(string);
			colProfile.DefaultValue = string.Empty;
			colCollation.DataType = typeof(string);
			colCollation.DefaultValue = string.Empty;
			colPasswordExpired.DataType = typeof(bool);
			colPasswordExpired.DefaultValue = false;
			colAccountLocked.DataType = typeof(bool);
			colAccountLocked.DefaultValue = false;
			colCreated.DataType = typeof(string);
			colCreated.DefaultValue = string.Empty;
			colAccountStatus.Caption = "Account Status";
			colDefaultTablespace.Caption = "Default Tablespace";
			colTemporaryTablespace.Caption = "Temporary Tablespace";
			colProfile.Caption = "Profile";
			colCollation.Caption = "Collation";
			colPasswordExpired.Caption = "Password Expired";
			colAccountLocked.Caption = "Account Locked";
			colCreated.Caption = "Created";

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OracleUserCollectionViewer";
			((System.ComponentModel.ISupportInitialize)(dtDbObjects)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets all eight captions, including collation, from the resource strings.
		/// </summary>
		private void Localize()
		{
			colAccountStatus.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colAccountStatus_Caption;
			colDefaultTablespace.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colDefaultTablespace_Caption;
			colTemporaryTablespace.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colTemporaryTablespace_Caption;
			colProfile.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colProfile_Caption;
			colPasswordExpired.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colPasswordExpired_Caption;
			colAccountLocked.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colAccountLocked_Caption;
			colCreated.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colCreated_Caption;
			colCollation.Caption = OracleSecurityManagerRes.OracleUserCollectionViewer_colCollation_Caption;
		}

		protected override object[] GetDbObjectRow(DbObject dbObject)
		{
			OracleUser _user = dbObject as OracleUser;
			if (_user != null)
			{
				// Values are matched to columns by position. After the name and the user object
				// itself, the eight values follow the `AddRange` order. For example, `Collation`
				// is the fifth added value and lines up with `colCollation`. Adding a column means
				// changing both lists together.
				return new object[] {
					_user.Name,
					_user,
					_user.AccountStatus,
					_user.DefaultTablespace,
					_user.TemporaryTablespace,
					_user.Profile,
					_user.Collation,
					_user.PasswordExpired,
					_user.AccountLocked,
					_user.Created
				};
			}
			// Objects that are not an `OracleUser` produce no row array.
			return null;
		}

		#endregion Methods
	}
}
