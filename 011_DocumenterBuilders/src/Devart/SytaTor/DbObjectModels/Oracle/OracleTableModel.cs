namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleTableModel : TableModel
    {
        public OracleTableModel(ObjectModelName name, ILocation location)
            : base(name, location)
        {
        }
    }
}
