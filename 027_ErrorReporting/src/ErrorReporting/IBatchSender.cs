/*
 * Sends one prepared action batch asynchronously; callers await the returned task.
 */
using System.Threading.Tasks;

namespace ErrorReporting
{
    internal interface IBatchSender
    {
        Task SendBatchAsync(ActionBatch batch);
    }
}
