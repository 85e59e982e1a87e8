using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// Edits one object: its pages (EditorPages, "General" first) work on a copy of it
	/// (localObject); Apply runs the statements that turn the object into the copy.
	/// </summary>
	public class DbSecurityEditor
	{
		protected readonly IIocContainer container;
		protected DbObject localObject;
		protected string objectCreated;
		protected string objectAltered;
		private readonly Dictionary<string, SecurityEditorPage> pages = new Dictionary<string, SecurityEditorPage>();
		private DbObject dbObject;

		public DbSecurityEditor(IIocContainer container)
		{
			this.container = container;
			EditorPages.Add("General", new EditorPageInfo("General", DbStringsRes.SecurityGeneralTitle, 0, null));
		}

		public Dictionary<string, EditorPageInfo> EditorPages { get; } = new Dictionary<string, EditorPageInfo>();

		public ISecurityManager SecurityManager { get; set; }

		public DbSecurityEditorControl EditorControl { get; set; }

		public DbObject LocalObject => localObject;

		public SecurityEditorPage ActiveEditorPage { get; private set; }

		/// <summary>
		/// The object as the server has it (a new one until it is applied).
		/// </summary>
		public IDbObject GetDbObject()
		{
			return dbObject;
		}

		/// <summary>
		/// Reads the object and shows a copy of it on the pages made so far.
		/// </summary>
		public void LoadObject(DbObject dbObject)
		{
			this.dbObject = dbObject;
			dbObject.Load();
			localObject = dbObject.Clone();
			foreach (SecurityEditorPage page in pages.Values)
			{
				page.LoadToControls(localObject);
			}
		}

		/// <summary>
		/// The page of the key, made and loaded the first time; it becomes the active page.
		/// </summary>
		public SecurityEditorPage ActivatePage(string key)
		{
			if (!pages.TryGetValue(key, out SecurityEditorPage page))
			{
				page = (SecurityEditorPage)Activator.CreateInstance(EditorPages[key].EditorPageType, true);
				page.Container = container;
				page.Hierarchy = EditorControl.Hierarchy;
				pages[key] = page;
				if (localObject != null)
				{
					page.LoadToControls(localObject);
				}
			}
			ActiveEditorPage = page;
			return page;
		}

		/// <summary>
		/// False when a page's values can't be applied.
		/// </summary>
		public virtual bool ConfirmApplyChanges()
		{
			foreach (SecurityEditorPage page in pages.Values)
			{
				if (!page.ValidateChanges())
				{
					return false;
				}
			}
			return true;
		}

		public virtual string GetCurrentDdlText(bool option)
		{
			return GetDbObjectCurrentDdlText(option);
		}

		/// <summary>
		/// The statements Apply runs.
		/// </summary>
		public virtual string GetCurrentAlterText(bool option)
		{
			return localObject.GetAlterText(dbObject);
		}

		/// <summary>
		/// Runs the changes on the server and reads the object again; false when nothing was run
		/// (the server's error has been shown).
		/// </summary>
		public bool ApplyChanges()
		{
			if (localObject == null || !ConfirmApplyChanges())
			{
				return false;
			}
			IList<string> statements = localObject.GetAlterStatements(dbObject);
			if (statements.Count == 0)
			{
				return true;
			}
			bool created = dbObject.IsNotCreated;
			try
			{
				((ISecurityObject)SecurityManager.GetSecurityObject(dbObject.ConnectionSupport)).Execute(statements);
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(EditorControl, exception);
				return false;
			}
			foreach (SecurityEditorPage page in pages.Values)
			{
				page.AfterApplyChanges();
			}
			dbObject.Name = localObject.Name;
			dbObject.IsNotCreated = false;
			dbObject.Refresh();
			EditorControl.StatusText = string.Format(created ? objectCreated ?? DbStringsRes.SecurityObjectCreated : objectAltered ?? DbStringsRes.SecurityObjectAltered, dbObject.Name);
			LoadObject(dbObject);
			return true;
		}

		protected string GetDbObjectCurrentDdlText(bool option)
		{
			return localObject?.GetCreateText() ?? string.Empty;
		}
	}
}
