namespace Devart.SytaTor.Repository.Interfaces
{
    /// <summary>
    /// A model that the binder binds: the model, the one it stands under, and its status.
    /// </summary>
    public class BinderModelInfo
    {
        public BinderModelInfo(IDbObjectModel model, IDbObjectModel parentModel)
        {
            Model = model;
            ParentModel = parentModel;
        }

        public IDbObjectModel Model { get; }

        public IDbObjectModel ParentModel { get; set; }

        public BindStatus Status { get; set; }
    }
}
