using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// A check constraint: its condition, and its references to the columns it checks.
	/// </summary>
	public class CheckConstraintModel : DbObjectModel, IColumnReferencesModel
	{
		public CheckConstraintModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.CheckConstraint)
		{
		}

		public string LogicalExpression { get; set; }

		public IList<IDbObjectReference> Columns
		{
			get
			{
				return GetReferencesOfType(DbObjectType.Column);
			}
		}
	}
}
