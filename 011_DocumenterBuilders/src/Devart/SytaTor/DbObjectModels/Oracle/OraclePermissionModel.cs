namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OraclePermissionModel : DbObjectModel
    {
        public OraclePermissionModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.Permission)
        {
        }
    }
}
