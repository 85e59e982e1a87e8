namespace Devart.Shell
{
    /// <summary>
    /// A node of a hierarchy: the object it stands for and the text it shows.
    /// </summary>
    public interface INode
    {
        object NodeObject { get; }

        string DisplayText { get; }

        /// <summary>
        /// Takes the node out of its hierarchy once its object is gone; notify tells the
        /// hierarchy's listeners.
        /// </summary>
        void OnDelete(bool notify);
    }
}
