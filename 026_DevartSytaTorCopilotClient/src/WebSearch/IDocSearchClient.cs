/*
 * Refit posts a documentation search request and returns results in the same shape as web search.
 */
using System.Threading.Tasks;

using Refit;
namespace Devart.SytaTor.Copilot.Client.WebSearch {
    [Headers("Authorization: Bearer")]
    public interface IDocSearchClient {
        [Post("/api/v1/requests/doc-search")]
        Task<WebSearchResult> SearchAsync([Body] DocSearchRequest webSerarchRequest);
    }
}
