namespace Devart.SytaTor.DbObjectModels
{
    public class TableModel : DbObjectModel
    {
        public TableModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.Table)
        {
        }
    }
}
