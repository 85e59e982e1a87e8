/*
 * Refit fetches error log records and sends the filter request serialized as the body of a GET.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IErrorLogsClient {
        [Get("/api/v1/admin/error-logs")]
        Task<ErrorLogRecord[]> GetAsync([Body] ErrorLogsRequest logRequest);
    };
}
