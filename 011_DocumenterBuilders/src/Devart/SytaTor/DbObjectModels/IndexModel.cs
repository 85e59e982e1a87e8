using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// An index; its column references are its references of type Column.
    /// </summary>
    public class IndexModel : DbObjectModel, IIndexModel
    {
        public IndexModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.Index)
        {
        }

        public bool IsUnique { get; set; }

        public IList<IDbObjectReference> Columns
        {
            get
            {
                return References.Where(r => r.ReferenceType == DbObjectReferenceType.Column).ToList();
            }
        }
    }
}
