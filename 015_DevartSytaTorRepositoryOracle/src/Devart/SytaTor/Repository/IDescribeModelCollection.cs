using System.Collections.Generic;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Models in the order they were read (the catalog queries' order).
    /// </summary>
    public interface IDescribeModelCollection : IReadOnlyList<IDbObjectModel>
    {
    }
}
