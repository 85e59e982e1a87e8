namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleColumnModel : ColumnModel
    {
        public OracleColumnModel(ObjectModelName name, ILocation location)
            : base(name, location)
        {
        }
    }
}
