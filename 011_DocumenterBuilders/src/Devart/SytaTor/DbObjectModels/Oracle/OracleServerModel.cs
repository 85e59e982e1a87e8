namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleServerModel : DbObjectModel
    {
        public OracleServerModel(ILocation location)
            : base(null, location, DbObjectType.Server)
        {
        }
    }
}
