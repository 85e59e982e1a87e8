using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A foreign key: the table it refers to (TargetTable) and its column references, the key's
	/// own columns and the columns they refer to in the target table.
	/// </summary>
	public class ForeignKeyModel : DbObjectModel, IColumnReferencesModel
	{
		private IDbObjectReference targetTable;

		public ForeignKeyModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.ForeignKey)
		{
		}

		/// <summary>
		/// The table (or view) the key refers to.
		/// </summary>
		public IDbObjectReference TargetTable
		{
			get
			{
				return targetTable;
			}
			set
			{
				SetReference(ref targetTable, value);
			}
		}

		/// <summary>
		/// The key's own columns (as GetOwnColumns gives them).
		/// </summary>
		public IList<IDbObjectReference> Columns
		{
			get
			{
				return GetOwnColumns();
			}
		}

		/// <summary>
		/// The references to the key's columns in its own table, in order.
		/// </summary>
		public IList<IDbObjectReference> GetOwnColumns()
		{
			return GetReferencesOfType(DbObjectType.Column).Where(r => !IsReferencedColumn(r)).ToList();
		}

		/// <summary>
		/// The references to the columns the key refers to in the target table, in order.
		/// </summary>
		public IList<IDbObjectReference> GetReferencedColumns()
		{
			return GetReferencesOfType(DbObjectType.Column).Where(IsReferencedColumn).ToList();
		}

		private bool IsReferencedColumn(IDbObjectReference reference)
		{
			return reference.ReferenceType == DbObjectReferenceType.ReferencedColumn
				|| reference.ReferenceType == DbObjectReferenceType.ReferencedBy
				|| (targetTable != null && reference.Parent == targetTable);
		}
	}
}
