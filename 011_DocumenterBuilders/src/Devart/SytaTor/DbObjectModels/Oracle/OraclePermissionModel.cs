namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A grant: of a system privilege or role (Action) to a principal, or of an object privilege
	/// on an object (Target) to a grantee (Owner).
	/// </summary>
	public class OraclePermissionModel : DbObjectModel
	{
		private IDbObjectReference owner;
		private IDbObjectReference target;

		public OraclePermissionModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Permission)
		{
		}

		public string PermissionType { get; set; }

		public string Action { get; set; }

		public bool AdminOption { get; set; }

		public bool DefaultOption { get; set; }

		/// <summary>
		/// The user or role the privilege is granted to.
		/// </summary>
		public IDbObjectReference Owner
		{
			get
			{
				return owner;
			}
			set
			{
				SetReference(ref owner, value);
			}
		}

		/// <summary>
		/// The object the privilege is on; its parent is the object's schema (or, for a column,
		/// its table).
		/// </summary>
		public IDbObjectReference Target
		{
			get
			{
				return target;
			}
			set
			{
				SetReference(ref target, value);
			}
		}
	}
}
