using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
    /// <summary>
    /// A user or role: the permissions it owns.
    /// </summary>
    public abstract class OraclePrincipalModel : DbObjectModel
    {
        private readonly List<OraclePermissionModel> objectPermissions = new List<OraclePermissionModel>();

        protected OraclePrincipalModel(ObjectModelName name, ILocation location, DbObjectType type)
            : base(name, location, type)
        {
        }

        public IEnumerable<OraclePermissionModel> ObjectPermissions
        {
            get
            {
                return objectPermissions;
            }
        }

        public void AddObjectPermission(OraclePermissionModel permission)
        {
            objectPermissions.Add(permission);
        }
    }
}
