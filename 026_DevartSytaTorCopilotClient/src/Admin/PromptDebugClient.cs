/*
 * Thin wrapper that forwards prompt debug requests to the Client member inherited from ClientBase,
 * returning that task directly without awaiting it.
 */
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class PromptDebugClient : ClientBase<IPromptDebugClient>, IPromptDebugClient
    {
        public PromptDebugClient(string url, string apiKey)
            : base(url, apiKey)
        {
        }

        public Task<PromptDebugResult> DebugPromptAsync(PromptDebugRequest request)
        {
            return Client.DebugPromptAsync(request);
        }
    }
}
