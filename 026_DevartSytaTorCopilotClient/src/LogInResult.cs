/*
 * Login response holding a token string and its token balance.
 */
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Client
{
    public class LogInResult
    {
        public string Token { get; set; }
        public TokenBalance Balance { get; set; }
    }
}
