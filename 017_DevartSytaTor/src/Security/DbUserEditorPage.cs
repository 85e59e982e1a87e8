/*
 * Edits a principal's name and password, writing typed text to the edited object as it changes,
 * except while a load fills the boxes. Both password boxes start empty on each load. The password
 * is stored only while the two boxes match; a mismatch is flagged beside the confirmation box and
 * refused by ValidateChanges.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The general page of a principal: its name and password, laid out by the derived page. The
	/// name is written back as the server keeps it (unquoted names in upper case); the password
	/// only once both boxes agree.
	/// </summary>
	public class DbUserEditorPage : SecurityEditorPage
	{
		protected LabelControl lbName = new LabelControl();
		protected TextEdit edPrivilegeGroupName = new TextEdit();
		protected LabelControl lbPassword = new LabelControl();
		protected TextEdit edPassword = new TextEdit();
		protected LabelControl lbConfirmPassword = new LabelControl();
		protected TextEdit edConfirmPassword = new TextEdit();
		/// <summary>
		/// Flags the confirmation box while the two passwords differ.
		/// </summary>
		private readonly DXErrorProvider errorProvider = new DXErrorProvider();

		public DbUserEditorPage()
		{
			lbName.Text = DbStringsRes.SecurityName;
			lbPassword.Text = DbStringsRes.SecurityPassword;
			lbConfirmPassword.Text = DbStringsRes.SecurityConfirmPassword;
			edPassword.Properties.UseSystemPasswordChar = true;
			edConfirmPassword.Properties.UseSystemPasswordChar = true;
			edPrivilegeGroupName.TextChanged += EdPrivilegeGroupName_TextChanged;
			edPassword.TextChanged += Password_TextChanged;
			edConfirmPassword.TextChanged += Password_TextChanged;
		}

		public override bool ValidateChanges()
		{
			// Two empty boxes match, so a page whose password was never touched validates.
			if (edPassword.Text != edConfirmPassword.Text)
			{
				ServiceManager.Messages.ShowWarning(this, DbErrorsRes.ErrorPasswordsDiffer);
				return false;
			}
			return true;
		}

		protected override void LoadToControlsInternal(DbObject dbObject)
		{
			base.LoadToControlsInternal(dbObject);
			// Passwords are never read back from the object: each load starts both boxes empty and
			// clears any stale flag.
			edPassword.Text = string.Empty;
			edConfirmPassword.Text = string.Empty;
			errorProvider.ClearErrors();
		}

		private void EdPrivilegeGroupName_TextChanged(object sender, EventArgs e)
		{
			if (Loading)
			{
				return;
			}
			string text = edPrivilegeGroupName.Text;
			// For example, app_user becomes APP_USER, while a quoted name keeps its case and loses
			// its quotes.
			LocalObject.Name = NameConverter.IsQuoted(text) ? NameConverter.ClearQuotes(text) : text.ToUpperInvariant();
			WasChanged = true;
		}

		private void Password_TextChanged(object sender, EventArgs e)
		{
			if (Loading)
			{
				return;
			}
			// Typing ab with the confirmation empty shows the error and leaves Password as it was.
			// Once both boxes read ab, Password becomes ab and the error is cleared.
			bool same = edPassword.Text == edConfirmPassword.Text;
			errorProvider.SetError(edConfirmPassword, same ? string.Empty : DbErrorsRes.ErrorPasswordsDiffer);
			if (same)
			{
				((DbPrincipal)LocalObject).Password = edPassword.Text;
				WasChanged = true;
			}
		}
	}
}
