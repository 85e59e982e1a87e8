using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor
{
	/// <summary>
	/// The objects under a model. A member added with no parent bound gets the owner as its
	/// parent.
	/// </summary>
	public class DbObjectModelCollection : Collection<IDbObjectModel>
	{
		private readonly IDbObjectModel owner;

		public DbObjectModelCollection(IDbObjectModel owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The member types read for the owner.
		/// </summary>
		public DbObjectType LoadUpMask { get; set; }

		/// <summary>
		/// The members of the type given (any of its types, for a combined one).
		/// </summary>
		public IList<IDbObjectModel> GetMembersOfType(DbObjectType type)
		{
			return this.Where(m => type.Contains(m.Type)).ToList();
		}

		public IEnumerable<IDbObjectModel> GetMembers() => this;

		public bool HasMemberOfType(DbObjectType type) => this.Any(m => type.Contains(m.Type));

		protected override void InsertItem(int index, IDbObjectModel item)
		{
			base.InsertItem(index, item);
			if (item.Parent != null && item.Parent.Object == null)
			{
				item.Parent.Object = owner;
			}
		}
	}
}
