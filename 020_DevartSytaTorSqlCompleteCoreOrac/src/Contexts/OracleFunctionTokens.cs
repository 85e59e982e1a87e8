/*
 * Holds the token numbers of exists and prior, taken from the Oracle syntax schema. Several
 * contexts call IsAllowed to keep those two function keywords.
 */
using Devart.SytaTor.LanguageService;
using Devart.Shell;
using System.Linq;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal static class OracleFunctionTokens
  {
    private static ISyntaxSchema syntaxSchema;
    private static int[] tokens;

    /// <summary>
    /// Runs once, before first use. If resolving the schema throws, every later access to this
    /// class fails with TypeInitializationException.
    /// </summary>
    static OracleFunctionTokens() {
      syntaxSchema = ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<ISyntaxSchema>();
      tokens = new[] { syntaxSchema.GetTokenNumber("exists", 0), syntaxSchema.GetTokenNumber("prior", 0) };
    }

    /// <summary>
    /// A linear search over the two cached tokens.
    /// </summary>
    public static bool IsAllowed(int token) {
      return tokens.Contains(token);
    }
  }
}
