namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// A primary or unique key; its column references are its references of type Column.
    /// </summary>
    public class UniqueKeyModel : DbObjectModel
    {
        public UniqueKeyModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.UniqueKey)
        {
        }
    }
}
