using System.Collections.Generic;

namespace Devart.Shell
{
    /// <summary>
    /// A tree of nodes whose children are read when first needed. A path names the nodes from a
    /// root down by their display texts, separated by backslashes.
    /// </summary>
    public interface IHierarchy
    {
        /// <summary>
        /// The node at the path, its ancestors' children read on the way; null when there is none.
        /// </summary>
        INode ExpandPath(string path, bool select, bool expand, bool createChildren);

        /// <summary>
        /// Reads the node's children again (the roots for null).
        /// </summary>
        void StartRefresh(INode node);

        /// <summary>
        /// From here to RestoreSyncState, children are read on the caller's thread before
        /// GetChildren returns.
        /// </summary>
        void Synchronize();

        void RestoreSyncState();

        IEnumerable<INode> GetChildren(INode node);

        /// <summary>
        /// A value the hierarchy's owner keeps for its nodes' users (e.g. "SecurityObject").
        /// </summary>
        object GetProperty(string name);
    }
}
