using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Devart.Shell;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Oracle.Wizards.Utility;

using WizardPage = Devart.Shell.Wizards.WizardPage;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The users (schemas) checked in the connection's list: for exp, those whose objects are
	/// exported (OWNER); for a transportable-tablespace imp, the owners of the tables imported
	/// (TTS_OWNERS).
	/// </summary>
	public class UsersPage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		private LabelControl lbUsers;
		private CheckedListBox lstUsers;
		private bool expMode;
		private bool firstActivated;

		public UsersPage(IWizard wizard) : base(wizard)
		{
			InitializeComponent();
			lbUsers.Text = OracleSchemaToolsRes.UsersPage_lbUsers_Text;
			expMode = wizard.Name == "UtilityExportWizard";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override bool CanContinue => lstUsers.CheckedItems.Count > 0;

		protected override void LoadStateInternal(bool reload)
		{
			base.LoadStateInternal(reload);

			if (firstActivated)
				return;
			firstActivated = true;

			IEnumerable<string> users;
			string selected;
			if (expMode)
			{
				var wizard = (ExportUtilityWizard)Wizard;
				users = wizard.Container.Resolve<IDbObjectCache>().GetDatabaseNames(wizard.ConnectionSupport);
				selected = wizard.Schemas;
			}
			else
			{
				users = ((ImportWizard)Wizard).AvailableUsers;
				selected = ((ImportWizard)Wizard).Owners;
			}
			// The names the wizard holds ("HR", SCOTT) are checked in the list.
			var names = new HashSet<string>((selected ?? string.Empty).Split(',').Select(n => n.Trim().Trim('"')));
			foreach (string user in users)
				lstUsers.Items.Add(user, names.Contains(user));
		}

		public override void SaveState()
		{
			base.SaveState();
			StoreUsers();
		}

		/// <summary>
		/// The checked users go to the wizard as they are checked: it checks them before the page is
		/// left. exp's are quoted; imp's as the user names need.
		/// </summary>
		private void StoreUsers()
		{
			IEnumerable<string> users = lstUsers.CheckedItems.Cast<string>();
			if (expMode)
				((ExportUtilityWizard)Wizard).Schemas = string.Join(", ", users.Select(u => Constants.Quote + u + Constants.Quote));
			else
				((ImportWizard)Wizard).Owners = string.Join(", ", users.Select(ImportWizard.FormUserName));
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck comes before the item's state changes.
			BeginInvoke(new MethodInvoker(() =>
			{
				StoreUsers();
				UpdateButtons();
			}));
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbUsers = new DevExpress.XtraEditors.LabelControl();
			this.lstUsers = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// lbUsers
			// 
			this.lbUsers.Location = new System.Drawing.Point(40, 16);
			this.lbUsers.Name = "lbUsers";
			this.lbUsers.Size = new System.Drawing.Size(400, 16);
			this.lbUsers.TabIndex = 0;
			// 
			// lstUsers
			// 
			this.lstUsers.CheckOnClick = true;
			this.lstUsers.Location = new System.Drawing.Point(40, 36);
			this.lstUsers.Name = "lstUsers";
			this.lstUsers.Size = new System.Drawing.Size(400, 214);
			this.lstUsers.TabIndex = 1;
			this.lstUsers.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
			// 
			// UsersPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lbUsers,
				this.lstUsers});
			this.Location = new System.Drawing.Point(0, 72);
			this.Name = "UsersPage";
			this.Size = new System.Drawing.Size(500, 270);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
