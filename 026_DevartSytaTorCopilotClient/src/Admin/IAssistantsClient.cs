/*
 * Refit maps list, create, update and delete of assistant records onto one admin resource, and
 * addresses single records by the numeric id in the path.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IAssistantsClient {
        [Get("/api/v1/admin/assistants")]
        Task<AssistantReсord[]> GetAsync();

        [Post("/api/v1/admin/assistants")]
        Task InsertAsync([Body] AssistantReсord model);

        [Delete("/api/v1/admin/assistants/{id}")]
        Task RemoveAsync(int id);

        [Put("/api/v1/admin/assistants/{id}")]
        Task UpdateAsync(int id, [Body] AssistantReсord model);
    }
}
