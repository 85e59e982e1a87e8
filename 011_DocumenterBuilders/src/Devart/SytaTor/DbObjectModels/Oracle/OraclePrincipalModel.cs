using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A user or role: the permissions it owns (system privileges, object privileges and roles
	/// granted to it) and the roles it is granted.
	/// </summary>
	public abstract class OraclePrincipalModel : DbObjectModel
	{
		private readonly List<OraclePermissionModel> objectPermissions = new List<OraclePermissionModel>();
		private readonly List<OraclePermissionModel> systemPermissions = new List<OraclePermissionModel>();
		private readonly List<OraclePermissionModel> rolesPermissions = new List<OraclePermissionModel>();

		protected OraclePrincipalModel(ObjectModelName name, ILocation location, DbObjectType type)
			: base(name, location, type)
		{
		}

		public string Authentication { get; set; }

		public IEnumerable<OraclePermissionModel> ObjectPermissions
		{
			get
			{
				return objectPermissions;
			}
		}

		/// <summary>
		/// The object privileges granted to the principal, as models.
		/// </summary>
		public IEnumerable<IDbObjectModel> ObjectPrivileges
		{
			get
			{
				return objectPermissions;
			}
		}

		/// <summary>
		/// The system privileges granted to the principal.
		/// </summary>
		public IEnumerable<IDbObjectModel> SystemPrivileges
		{
			get
			{
				return systemPermissions;
			}
		}

		/// <summary>
		/// The grants of roles to the principal.
		/// </summary>
		public IEnumerable<OraclePermissionModel> RolesPermissions
		{
			get
			{
				return rolesPermissions;
			}
		}

		/// <summary>
		/// The references to the roles granted to the principal.
		/// </summary>
		public IEnumerable<IDbObjectReference> Roles
		{
			get
			{
				return References.Where(r => r.ObjectType == DbObjectType.DatabaseRole).ToList();
			}
		}

		public void AddObjectPermission(OraclePermissionModel permission)
		{
			objectPermissions.Add(permission);
		}

		public void AddSystemPermission(OraclePermissionModel permission)
		{
			systemPermissions.Add(permission);
		}

		public void AddRolesPermission(OraclePermissionModel permission)
		{
			rolesPermissions.Add(permission);
		}
	}
}
