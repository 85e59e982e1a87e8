/*
 * Refit sends a prompt debug request as the body of a GET and returns the debugging result.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IPromptDebugClient {
        [Get("/api/v1/admin/prompt-debugger")]
        Task<PromptDebugResult> DebugPromptAsync([Body] PromptDebugRequest request);
    }
}
