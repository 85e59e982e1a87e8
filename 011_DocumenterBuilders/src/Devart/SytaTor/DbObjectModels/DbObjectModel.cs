using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The base of the models. A model's references are kept in one list; a property that holds
	/// one of them (a trigger's Target, …) replaces its entry there. A model hears of the members
	/// put under it and of the objects that come to depend on it (OnMemberAdded,
	/// OnDependencyAdded), so that its lists by kind (a table's Columns, Triggers, …) follow them.
	/// </summary>
	public abstract class DbObjectModel : IDbObjectModel
	{
		private readonly List<IDbObjectReference> references = new List<IDbObjectReference>();
		private readonly List<IDbObjectModel> dependencies = new List<IDbObjectModel>();
		private readonly List<IAlterObjectModel> alters = new List<IAlterObjectModel>();

		protected DbObjectModel(ObjectModelName name, ILocation location, DbObjectType type)
		{
			Type = type;
			Location = location;
			Members = new MemberCollection(this);
			Parent = new DbObjectReference();
			if (name != null)
			{
				Name = name.Name;
				UID = name.UID;
				ParentUID = name.ParentUID;
				RootUID = name.RootUID;
			}
		}

		public string Name { get; set; }

		public DbObjectType Type { get; }

		public ILocation Location { get; }

		public string UID { get; set; }

		public string ParentUID { get; set; }

		public string RootUID { get; set; }

		public IDbObjectReference Parent { get; set; }

		public DbObjectModelCollection Members { get; }

		public bool IsSystem { get; set; }

		public ModelProperties Properties { get; } = new ModelProperties();

		public ITextCache TextCache { get; set; }

		public IEnumerable<IDbObjectReference> References
		{
			get
			{
				return references;
			}
		}

		/// <summary>
		/// The objects that depend on this one, such as the triggers on a table.
		/// </summary>
		public IEnumerable<IDbObjectModel> Dependencies
		{
			get
			{
				return dependencies;
			}
		}

		public IEnumerable<IAlterObjectModel> Alters
		{
			get
			{
				return alters;
			}
		}

		public IDbObjectReference GetReference(DbObjectReferenceType referenceType)
		{
			return references.FirstOrDefault(r => r.ReferenceType == referenceType);
		}

		public void AddReference(IDbObjectReference reference)
		{
			references.Add(reference);
		}

		public void AddDependency(IDbObjectModel model)
		{
			dependencies.Add(model);
			OnDependencyAdded(model);
		}

		public void AddAlter(IAlterObjectModel alterModel)
		{
			alters.Add(alterModel);
		}

		/// <summary>
		/// Puts the value in the field and in the references, in place of the field's old one.
		/// </summary>
		protected void SetReference(ref IDbObjectReference field, IDbObjectReference value)
		{
			references.Remove(field);
			field = value;
			if (value != null)
			{
				references.Add(value);
			}
		}

		/// <summary>
		/// The references of the object type given (any of its types, for a combined one), in the
		/// order they were added.
		/// </summary>
		protected IList<IDbObjectReference> GetReferencesOfType(DbObjectType objectType)
		{
			return references.Where(r => objectType.Contains(r.ObjectType)).ToList();
		}

		/// <summary>
		/// Called once a model has been put among the members.
		/// </summary>
		protected virtual void OnMemberAdded(IDbObjectModel member)
		{
		}

		/// <summary>
		/// Called once a model has been taken out of the members.
		/// </summary>
		protected virtual void OnMemberRemoved(IDbObjectModel member)
		{
		}

		/// <summary>
		/// Called once a model has been recorded as depending on this one.
		/// </summary>
		protected virtual void OnDependencyAdded(IDbObjectModel model)
		{
		}

		/// <summary>
		/// The members, telling their owner of each model put in or taken out.
		/// </summary>
		private sealed class MemberCollection : DbObjectModelCollection
		{
			private readonly DbObjectModel owner;

			public MemberCollection(DbObjectModel owner)
				: base(owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, IDbObjectModel item)
			{
				base.InsertItem(index, item);
				owner.OnMemberAdded(item);
			}

			protected override void SetItem(int index, IDbObjectModel item)
			{
				IDbObjectModel old = this[index];
				base.SetItem(index, item);
				owner.OnMemberRemoved(old);
				owner.OnMemberAdded(item);
			}

			protected override void RemoveItem(int index)
			{
				IDbObjectModel old = this[index];
				base.RemoveItem(index);
				owner.OnMemberRemoved(old);
			}

			protected override void ClearItems()
			{
				List<IDbObjectModel> old = this.ToList();
				base.ClearItems();
				foreach (IDbObjectModel item in old)
				{
					owner.OnMemberRemoved(item);
				}
			}
		}
	}
}
