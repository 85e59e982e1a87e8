namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// A routine's parameter; a record or table type's members stand under its data type.
    /// </summary>
    public class ParameterModel : DbObjectModel
    {
        private IDbObjectReference dataType;

        public ParameterModel(ILocation location)
            : base(null, location, DbObjectType.Parameter)
        {
        }

        public IDbObjectReference DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                SetReference(ref dataType, value);
            }
        }
    }
}
