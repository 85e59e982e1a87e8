using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
    public interface IIndexModel : IDbObjectModel
    {
        bool IsUnique { get; }

        /// <summary>
        /// The references to the indexed columns, in order.
        /// </summary>
        IList<IDbObjectReference> Columns { get; }
    }
}
