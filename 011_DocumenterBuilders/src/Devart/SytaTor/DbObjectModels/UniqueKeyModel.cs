using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A primary or unique key; its column references are its references to columns.
	/// </summary>
	public class UniqueKeyModel : DbObjectModel, IColumnReferencesModel
	{
		public UniqueKeyModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.UniqueKey)
		{
		}

		public bool IsPrimary { get; set; }

		public IList<IDbObjectReference> Columns
		{
			get
			{
				return GetReferencesOfType(DbObjectType.Column);
			}
		}
	}
}
