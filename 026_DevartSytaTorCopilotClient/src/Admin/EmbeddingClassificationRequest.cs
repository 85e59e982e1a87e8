/*
 * Request for classifying a text with a chosen DistanceAlgorithm; Limit is 1 unless set otherwise.
 */
using Devart.SytaTor.Copilot.Data.Embeddings;

namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class EmbeddingClassificationRequest
	{
        public string Text { get; set; }

        public DistanceAlgorithm Algorithm { get; set; }

        public int Limit { get; set; } = 1;
	}
}
