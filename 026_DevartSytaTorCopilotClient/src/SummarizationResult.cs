/*
 * Immutable summary text, set once through the constructor and exposed read-only.
 */
namespace Devart.SytaTor.Copilot.Client
{
    public class SummarizationResult
    {
        public SummarizationResult(string summary)
        {
            this.Summary = summary;
        }

        public string Summary { get; }
    }
}
