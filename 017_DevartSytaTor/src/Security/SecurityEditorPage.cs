using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A page of a security editor. LoadToControls shows the editor's local copy of the object;
	/// the page's handlers write edits back to LocalObject unless the page is Loading.
	/// </summary>
	public class SecurityEditorPage : UserControl
	{
		protected bool wasChanged;
		private int loading;
		private ISchemaObjectNameConverter nameConverter;

		/// <summary>
		/// The key the page is known by.
		/// </summary>
		public virtual string Id => GetType().Name;

		public DbObject LocalObject { get; private set; }

		public bool Loading => loading > 0;

		/// <summary>
		/// The manager's hierarchy (its property "SecurityObject" is the connection's security
		/// object).
		/// </summary>
		public IHierarchy Hierarchy { get; internal set; }

		/// <summary>
		/// The container of the provider whose object is edited.
		/// </summary>
		public IIocContainer Container { get; internal set; }

		public ISchemaObjectNameConverter NameConverter => nameConverter ?? (nameConverter = Container.Resolve<ISchemaObjectNameConverter>());

		protected virtual bool WasChanged
		{
			get => wasChanged;
			set => wasChanged = value;
		}

		public virtual bool CanSelectObjects => false;

		/// <summary>
		/// The object the page's selection stands for, if any.
		/// </summary>
		public virtual object SelectedObject => null;

		public void LoadToControls(DbObject dbObject)
		{
			BeginLoading();
			try
			{
				LoadToControlsInternal(dbObject);
			}
			finally
			{
				EndLoading();
			}
			WasChanged = false;
		}

		/// <summary>
		/// False when the page's values can't be applied; the page has told the user why.
		/// </summary>
		public virtual bool ValidateChanges()
		{
			return true;
		}

		public virtual void AfterApplyChanges()
		{
		}

		protected virtual void LoadToControlsInternal(DbObject dbObject)
		{
			LocalObject = dbObject;
		}

		protected void BeginLoading()
		{
			loading++;
		}

		protected void EndLoading()
		{
			loading--;
		}
	}
}
