namespace Devart.Shell
{
    /// <summary>
    /// A service resolved from its container when it is first asked for, not when the dependant is made
    /// (the dependant may be registered before the service).
    /// </summary>
    public interface IIocDependency<T>
    {
        T GetValue();
    }
}
