namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleViewModel : DbObjectModel
    {
        public OracleViewModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.View)
        {
        }
    }
}
