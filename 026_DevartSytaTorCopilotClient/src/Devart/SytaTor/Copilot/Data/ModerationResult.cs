namespace Devart.SytaTor.Copilot.Data
{
    /// <summary>
    /// Holds a single settable Flagged value, false until something sets it.
    /// </summary>
    public class ModerationResult
    {
        public bool Flagged { get; set; }
    }
}
