/*
 * Refit posts a web search request and deserializes the returned search result.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.WebSearch {
    [Headers("Authorization: Bearer")]
    public interface IWebSearchClient {
        [Post("/api/v1/requests/web-search")]
        Task<WebSearchResult> SearchAsync([Body] WebSearchRequest webSerarchRequest);
    }
}
