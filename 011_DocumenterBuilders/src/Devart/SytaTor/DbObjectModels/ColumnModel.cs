namespace Devart.SytaTor.DbObjectModels
{
    public class ColumnModel : DbObjectModel
    {
        public ColumnModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.Column)
        {
        }

        /// <summary>
        /// True when a unique index covers the column.
        /// </summary>
        public bool IsUnique { get; set; }
    }
}
