using System.Collections.Generic;

namespace Devart.SytaTor.Repository.Interfaces
{
    /// <summary>
    /// Binds a graph of models: each model's parent and references to the models they name.
    /// </summary>
    public interface IDbObjectBinder
    {
        /// <summary>
        /// Binds the models given and all their members; gives each with its status.
        /// </summary>
        IList<BinderModelInfo> Bind(IEnumerable<IDbObjectModel> models);
    }
}
