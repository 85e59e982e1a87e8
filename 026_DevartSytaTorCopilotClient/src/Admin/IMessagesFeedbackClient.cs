/*
 * Refit fetches message feedback records and serializes the filter request into the body of a GET.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IMessagesFeedbackClient {
        [Get("/api/v1/admin/feedbacks")]
        Task<MessageFeedbackRecord[]> GetAsync([Body] MessagesFeedbackRequest logRequest);
    };
}
