namespace Devart.SytaTor.Copilot.Data.Embeddings
{
    /// <summary>
    /// The stored entry nearest to a classified text and its distance.
    /// </summary>
    public class ClassificationResult
    {
        public string Category { get; set; }

        public string Component { get; set; }

        public double Distance { get; set; }
    }
}
