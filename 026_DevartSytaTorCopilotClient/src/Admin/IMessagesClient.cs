/*
 * Refit fetches message records and sends the filter request as the body of a GET.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IMessagesClient {
        [Get("/api/v1/admin/messages")]
        Task<MessageRecord[]> GetAsync([Body] MessagesRequest logRequest);
    };
}
