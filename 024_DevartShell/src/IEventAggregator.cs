namespace Devart.Shell
{
    /// <summary>
    /// The events the parts publish to one another, one of each type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// The event of type T; the same one on every call.
        /// </summary>
        T GetEvent<T>() where T : new();
    }
}
