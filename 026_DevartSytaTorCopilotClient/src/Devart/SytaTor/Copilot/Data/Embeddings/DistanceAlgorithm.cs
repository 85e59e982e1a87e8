namespace Devart.SytaTor.Copilot.Data.Embeddings
{
    /// <summary>
    /// How a text's embedding is compared with the stored ones.
    /// </summary>
    public enum DistanceAlgorithm
    {
        Cosine,
        Euclidean,
        InnerProduct
    }
}
