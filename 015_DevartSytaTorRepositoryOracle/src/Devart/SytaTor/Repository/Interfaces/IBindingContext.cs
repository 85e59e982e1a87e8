using System.Collections.Generic;

namespace Devart.SytaTor.Repository.Interfaces
{
    /// <summary>
    /// The root objects (servers, databases) of a binding, and the lookup of references among
    /// them and their members.
    /// </summary>
    public interface IBindingContext
    {
        void AddRootObject(IDbObjectModel model);

        IEnumerable<IDbObjectModel> GetRootObjects(DbObjectType type);

        /// <summary>
        /// The model the reference names: its bound object, else the member of its type and name
        /// under its resolved parent, else the root of its type and name; null when none is.
        /// </summary>
        IDbObjectModel Resolve(IDbObjectReference reference);
    }
}
