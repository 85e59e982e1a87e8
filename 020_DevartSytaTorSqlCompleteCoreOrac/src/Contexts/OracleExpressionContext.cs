/*
 * Oracle expression context where exists and prior are never excluded as functions; other function
 * keywords follow the base rule.
 */
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleExpressionContext : ExpressionContext
  {
    public OracleExpressionContext(CodeContexts name)
      : base(name) {
    }

    /// <summary>
    /// Allowed tokens short-circuit to false, so the base rule is not consulted for them.
    /// </summary>
    protected override bool ExcludeFunction(KeywordItem i) {
      return !OracleFunctionTokens.IsAllowed(i.Token) && base.ExcludeFunction(i);
    }
  }
}
