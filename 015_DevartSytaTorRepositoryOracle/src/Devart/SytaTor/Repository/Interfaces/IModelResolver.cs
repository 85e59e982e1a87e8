namespace Devart.SytaTor.Repository.Interfaces
{
    /// <summary>
    /// Binds the models of one type: their parent and references.
    /// </summary>
    public interface IModelResolver
    {
        DbObjectType ModelType { get; }

        /// <summary>
        /// True when the parent and every reference are bound; the status says so.
        /// </summary>
        bool Resolve(IBindingContext context, BinderModelInfo modelInfo);
    }
}
