using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A table. Its lists by kind follow its members (columns, indexes, keys and constraints) and
	/// the triggers that come to depend on it (or stand among its members).
	/// </summary>
	public class TableModel : DbObjectModel, ITableModel
	{
		private readonly List<IColumnModel> columns = new List<IColumnModel>();
		private readonly List<IIndexModel> indexes = new List<IIndexModel>();
		private readonly List<IDbObjectModel> constraints = new List<IDbObjectModel>();
		private readonly List<IDbObjectModel> triggers = new List<IDbObjectModel>();

		public TableModel(ObjectModelName name, ILocation location)
			: this(name, location, DbObjectType.Table)
		{
		}

		/// <summary>
		/// For the objects stored like a table (a materialized view, …).
		/// </summary>
		protected TableModel(ObjectModelName name, ILocation location, DbObjectType type)
			: base(name, location, type)
		{
		}

		public IList<IColumnModel> Columns
		{
			get
			{
				return columns;
			}
		}

		public IList<IIndexModel> Indexes
		{
			get
			{
				return indexes;
			}
		}

		/// <summary>
		/// The unique keys, foreign keys and check constraints of the table.
		/// </summary>
		public IList<IDbObjectModel> Constraints
		{
			get
			{
				return constraints;
			}
		}

		public IList<IDbObjectModel> Triggers
		{
			get
			{
				return triggers;
			}
		}

		/// <summary>
		/// The unique key marked primary, or null.
		/// </summary>
		public UniqueKeyModel PrimaryKey
		{
			get
			{
				return constraints.OfType<UniqueKeyModel>().FirstOrDefault(k => k.IsPrimary);
			}
		}

		protected override void OnMemberAdded(IDbObjectModel member)
		{
			base.OnMemberAdded(member);
			if (member is IColumnModel column)
			{
				columns.Add(column);
			}
			else if (member is IIndexModel index)
			{
				indexes.Add(index);
			}
			else if (IsConstraint(member))
			{
				constraints.Add(member);
			}
			else if (member.Type == DbObjectType.Trigger && !triggers.Contains(member))
			{
				triggers.Add(member);
			}
		}

		protected override void OnMemberRemoved(IDbObjectModel member)
		{
			base.OnMemberRemoved(member);
			if (member is IColumnModel column)
			{
				columns.Remove(column);
			}
			else if (member is IIndexModel index)
			{
				indexes.Remove(index);
			}
			else if (IsConstraint(member))
			{
				constraints.Remove(member);
			}
			else if (member.Type == DbObjectType.Trigger)
			{
				triggers.Remove(member);
			}
		}

		protected override void OnDependencyAdded(IDbObjectModel model)
		{
			base.OnDependencyAdded(model);
			if (model.Type == DbObjectType.Trigger && !triggers.Contains(model))
			{
				triggers.Add(model);
			}
		}

		private static bool IsConstraint(IDbObjectModel member)
		{
			return member.Type == DbObjectType.UniqueKey || member.Type == DbObjectType.ForeignKey || member.Type == DbObjectType.CheckConstraint;
		}
	}
}
