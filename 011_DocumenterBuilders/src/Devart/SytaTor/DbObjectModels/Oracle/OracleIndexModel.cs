namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleIndexModel : IndexModel
    {
        private IDbObjectReference relatedKey;

        public OracleIndexModel(ObjectModelName name, ILocation location)
            : base(name, location)
        {
        }

        /// <summary>
        /// The unique key (of the same name) that the index serves.
        /// </summary>
        public IDbObjectReference RelatedKey
        {
            get
            {
                return relatedKey;
            }
            set
            {
                SetReference(ref relatedKey, value);
            }
        }
    }
}
