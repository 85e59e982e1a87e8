using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The tabs of a security editor: each registered tab shows the editor's page of the same key,
	/// made when the tab is first shown. The status line tells what Apply did.
	/// </summary>
	public abstract class DbSecurityEditorControl : UserControl, IDbSecurityEditor
	{
		protected readonly IIocContainer container;
		protected ISecurityManager securityManager;
		protected CommandTargetHelper commandHelper;
		protected XtraTabControl tabControl = new XtraTabControl { Dock = DockStyle.Fill };
		protected XtraTabPage tpGeneral = new XtraTabPage { Name = "tpGeneral" };
		private readonly LabelControl lbStatus = new LabelControl { Dock = DockStyle.Bottom };
		private DbSecurityEditor objectEditor;

		protected DbSecurityEditorControl(IIocContainer container, ISecurityManager securityManager)
		{
			this.container = container;
			this.securityManager = securityManager;
			tpGeneral.Text = DbStringsRes.SecurityGeneralTitle;
			tabControl.TabPages.Add(tpGeneral);
			RegisterTabPage("General", 0, tpGeneral);
			Controls.Add(tabControl);
			Controls.Add(lbStatus);
			tabControl.SelectedPageChanged += TabControl_SelectedPageChanged;
		}

		public DbSecurityEditor DbObjectEditor => objectEditor ?? (objectEditor = CreateObjectEditor());

		public IHierarchy Hierarchy { get; set; }

		public string StatusText
		{
			get => lbStatus.Text;
			set => lbStatus.Text = value;
		}

		public void LoadObject(DbObject dbObject)
		{
			StatusText = string.Empty;
			DbObjectEditor.LoadObject(dbObject);
			UpdateTabPages(DbObjectEditor.LocalObject);
			ShowSelectedPage();
		}

		public virtual void UpdateTabPages(DbObject dbObject)
		{
		}

		/// <summary>
		/// Shows the object on the object privileges page (the derived control selects its tab).
		/// </summary>
		public virtual void ShowPrivileges(IDbObject dbObject)
		{
			ShowSelectedPage();
			(DbObjectEditor.ActiveEditorPage as DbObjectPrivilegeEditorPage)?.ShowObject(dbObject);
		}

		protected abstract DbSecurityEditor CreateObjectEditor();

		/// <summary>
		/// Whether leaving the page clears the object selected for the rest of the program.
		/// </summary>
		protected virtual bool IsClearSelectionNeeded(XtraTabPage previousPage)
		{
			return false;
		}

		protected void RegisterTabPage(string key, int imageId, XtraTabPage page)
		{
			page.Tag = key;
			page.ImageIndex = ServiceManager.Images.GetImageIndex(imageId);
		}

		private void ShowSelectedPage()
		{
			XtraTabPage tab = tabControl.SelectedTabPage;
			if (tab == null || DbObjectEditor.LocalObject == null)
			{
				return;
			}
			SecurityEditorPage page = DbObjectEditor.ActivatePage((string)tab.Tag);
			if (page.Parent != tab)
			{
				page.Dock = DockStyle.Fill;
				tab.Controls.Add(page);
			}
		}

		private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			if (e.PrevPage != null && IsClearSelectionNeeded(e.PrevPage))
			{
				ServiceManager.Events.GetEvent<SecurityManagerSelectedDbObjectChanged>().Publish(new EventArgs<IDbObject>(null));
			}
			ShowSelectedPage();
		}
	}
}
