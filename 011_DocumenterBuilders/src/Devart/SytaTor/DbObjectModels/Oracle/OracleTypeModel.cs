using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A collection type (VARRAY or nested table): its element type (DataType, and TypeName and
	/// TypeOwner for a user-defined one) and, for an array, its limit.
	/// </summary>
	public abstract class OracleTypeModel : DbObjectModel
	{
		private IDbObjectReference dataType;

		protected OracleTypeModel(ObjectModelName name, ILocation location, DbObjectType type)
			: base(name, location, type)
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

		public string TypeName { get; set; }

		public string TypeOwner { get; set; }

		public string TypeModification { get; set; }

		public int ArraySize { get; set; }

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }
	}
}
