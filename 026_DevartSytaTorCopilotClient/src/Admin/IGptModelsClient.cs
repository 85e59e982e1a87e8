/*
 * Refit lists, creates, updates and deletes model entries on the admin gpt-models resource, using
 * the same request type for reading and writing.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IGptModelsClient {
        [Get("/api/v1/admin/gpt-models")]
        Task<GptModelRequest[]> GetAsync();

        [Post("/api/v1/admin/gpt-models")]
        Task InsertAsync([Body] GptModelRequest model);

        [Delete("/api/v1/admin/gpt-models/{id}")]
        Task RemoveAsync(int id);

        [Put("/api/v1/admin/gpt-models/{id}")]
        Task UpdateAsync(int id, [Body] GptModelRequest model);
    }
}
