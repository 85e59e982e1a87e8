namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleUniqueKeyModel : UniqueKeyModel
    {
        private IDbObjectReference relatedIndex;

        public OracleUniqueKeyModel(ObjectModelName name, ILocation location)
            : base(name, location)
        {
        }

        /// <summary>
        /// The index that enforces the key.
        /// </summary>
        public IDbObjectReference RelatedIndex
        {
            get
            {
                return relatedIndex;
            }
            set
            {
                SetReference(ref relatedIndex, value);
            }
        }
    }
}
