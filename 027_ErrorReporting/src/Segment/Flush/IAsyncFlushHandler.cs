/*
 * Extends a flush handler with an awaitable flush alongside the synchronous one.
 */
using System.Threading.Tasks;

namespace Segment.Flush
{
    public interface IAsyncFlushHandler : IFlushHandler
    {
        Task FlushAsync();
    }
}
