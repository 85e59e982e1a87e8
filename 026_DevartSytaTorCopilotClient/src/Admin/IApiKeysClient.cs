/*
 * Refit declares admin calls that list API key records and delete one by its numeric id.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IApiKeysClient {
        [Get("/api/v1/admin/keys")]
        Task<ApiKeyRecord[]> GetAsync();

        [Delete("/api/v1/admin/keys/{id}")]
        Task RemoveAsync(int id);
    }
}
