namespace Devart.SytaTor.Copilot.Data
{
    /// <summary>
    /// The tokens a licence has left.
    /// </summary>
    public class TokenBalance
    {
        public int Tokens { get; set; }
    }
}
