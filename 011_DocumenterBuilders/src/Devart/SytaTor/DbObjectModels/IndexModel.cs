using System;
using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// An index; its column references are its references of type Column (or IndexColumn), each
	/// with the item info (sort direction, …) set for it.
	/// </summary>
	public class IndexModel : DbObjectModel, IIndexModel
	{
		private readonly Dictionary<IDbObjectReference, IndexItemInfo> itemInfos = new Dictionary<IDbObjectReference, IndexItemInfo>();

		public IndexModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Index)
		{
		}

		public bool IsUnique { get; set; }

		public IndexTypes IndexType { get; set; }

		public IList<IDbObjectReference> Columns
		{
			get
			{
				return References.Where(r => r.ReferenceType == DbObjectReferenceType.Column || r.ReferenceType == DbObjectReferenceType.IndexColumn).ToList();
			}
		}

		/// <summary>
		/// Records the item info of a column reference of the index, in place of any set before.
		/// </summary>
		public void SetIndexItemInfo(IDbObjectReference column, IndexItemInfo info)
		{
			if (column == null)
			{
				throw new ArgumentNullException(nameof(column));
			}
			itemInfos[column] = info;
		}

		/// <summary>
		/// The item info set for the index's column of the name given (compared ordinally), or
		/// null when there is none (or it is not a T).
		/// </summary>
		public T GetIndexItemInfo<T>(string columnName) where T : IndexItemInfo
		{
			return itemInfos.Where(i => string.Equals(i.Key.Name, columnName, StringComparison.Ordinal)).Select(i => i.Value).OfType<T>().FirstOrDefault();
		}
	}
}
