using System.Data;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A routine's parameter; a record or table type's members stand under its data type.
	/// </summary>
	public class ParameterModel : DbObjectModel
	{
		private IDbObjectReference dataType;

		public ParameterModel(ILocation location)
			: this(null, location)
		{
		}

		public ParameterModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Parameter)
		{
		}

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

		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
	}
}
