/*
 * Refit maps the admin rags resource: listing records and editing them by id, classifying from a
 * request, and CSV export and upload of the whole set.
 */
using Devart.SytaTor.Copilot.Data.Embeddings;
using System.IO;
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface IEmbeddingsClient {
        [Get("/api/v1/admin/rags")]
        Task<EmbeddingRecord[]> GetAsync();

        [Post("/api/v1/admin/rags")]
        Task InsertAsync([Body] EmbeddingRecord model);

        [Delete("/api/v1/admin/rags/{id}")]
        Task RemoveAsync(int id);

        [Put("/api/v1/admin/rags/{id}")]
        Task UpdateAsync(int id, [Body] EmbeddingRecord model);

        [Post("/api/v1/admin/rags/classifications")]
        Task<ClassificationResult> ClassifyRagAsync([Body] EmbeddingClassificationRequest request);

        /// <summary>
        /// The returned stream is the response body, which the caller reads and then disposes.
        /// </summary>
        [Get("/api/v1/admin/rags/csv")]
        Task<Stream> ExportToCsvAsync();

        /// <summary>
        /// The upload goes as multipart form data with this fixed boundary, and the stream is sent
        /// under the form field name file.
        /// </summary>
        [Multipart("----MyGreatBoundary")]
        [Post("/api/v1/admin/rags/csv")]
        Task<EmbeddingImportResult> ImportFromCsvAsync(
                [AliasAs("file")] StreamPart streamPart);
    }
}
