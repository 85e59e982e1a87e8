/*
 * Forwards embedding operations to the Client of its ClientBase: record list, insert, update and
 * remove, CSV export and import, and classification requests. Each method returns the underlying
 * task unchanged, so any failure surfaces only when the caller awaits it.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Embeddings;
using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class CopilotEmbeddingsClient : ClientBase<IEmbeddingsClient>, IEmbeddingsClient
	{
		public Task<ClassificationResult> ClassifyRagAsync([Body] EmbeddingClassificationRequest request)
		{
			return Client.ClassifyRagAsync(request);
		}

		public CopilotEmbeddingsClient(string url, string apiKey) : base(url, apiKey)
		{
		}

		public Task<Stream?> ExportToCsvAsync()
		{
			// The null-conditional call makes a null Client yield a null Task here instead of
			// throwing, while the other methods dereference Client directly.
			return Client?.ExportToCsvAsync();
		}

		/// <summary>
		/// The CSV arrives as a Refit StreamPart, the type Refit sends as a multipart file part.
		/// </summary>
		public Task<EmbeddingImportResult> ImportFromCsvAsync(StreamPart streamPart)
		{
			return Client.ImportFromCsvAsync(streamPart);
		}

		public Task<EmbeddingRecord[]> GetAsync()
		{
			return Client.GetAsync();
		}
		
		public Task InsertAsync([Body] EmbeddingRecord model)
		{
			return Client.InsertAsync(model);
		}

		public Task RemoveAsync(int id)
		{
			return Client.RemoveAsync(id);
		}

		public Task UpdateAsync(int id, [Body] EmbeddingRecord model)
		{
			return Client.UpdateAsync(id, model);
		}
	}
}
