namespace Devart.SytaTor.DbObjectModels
{
	public class ColumnModel : DbObjectModel, IColumnModel
	{
		private IDbObjectReference dataType;

		public ColumnModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Column)
		{
		}

		/// <summary>
		/// True when a unique index covers the column.
		/// </summary>
		public bool IsUnique { get; set; }

		/// <summary>
		/// The reference to the column's data type; its Object is the type's model when known.
		/// </summary>
		public IDbObjectReference DataType
		{
			get
			{
				return dataType;
			}
			set
			{
				SetReference(ref dataType, value);
			}
		}

		public bool Nullable { get; set; }

		public string DefaultValue { get; set; }

		public string Description { get; set; }
	}
}
