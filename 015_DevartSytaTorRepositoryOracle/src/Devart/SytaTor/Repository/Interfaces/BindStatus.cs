using System;

namespace Devart.SytaTor.Repository.Interfaces
{
    /// <summary>
    /// How far a model's binding went. ModelResolving marks a model whose resolver has already
    /// linked it to another (a trigger to its target, …), so that a later pass does not do it
    /// again.
    /// </summary>
    [Flags]
    public enum BindStatus
    {
        None = 0,
        ModelResolving = 1,
        Resolved = 2,
        Unresolved = 4
    }
}
