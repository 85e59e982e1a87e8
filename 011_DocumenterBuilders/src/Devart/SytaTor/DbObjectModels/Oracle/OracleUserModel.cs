namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleUserModel : OraclePrincipalModel
    {
        public OracleUserModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.User)
        {
        }
    }
}
