namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// A change to an existing object (ALTER): it binds to the objects of its type and name, its
    /// targets.
    /// </summary>
    public interface IAlterObjectModel : IDbObjectModel
    {
    }
}
