using System;
using System.Threading.Tasks;
using Segment.Model;

namespace Segment.Flush
{
    /// <summary>
    /// Disposable, so its owner should dispose it once no more actions will be processed.
    /// </summary>
    public interface IFlushHandler : IDisposable
    {
        /// <summary>
        ///     Process the action. Could be added into the queue, send to the server or filter.
        /// </summary>
        /// <param name="action">The element</param>
        Task Process(BaseAction action);

        /// <summary>
        ///     Force all elements to flush.
        /// </summary>
        void Flush();
    }
}
