/*
 * Oracle table collection expression context where exists and prior are never excluded as
 * functions; other function keywords follow the base rule.
 */
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleTableCollectionExpressionContext : TableCollectionExpressionContext
  {
    public OracleTableCollectionExpressionContext(CodeContexts name)
      : base(name) {
    }

    protected override bool ExcludeFunction(KeywordItem i) {
      return !OracleFunctionTokens.IsAllowed(i.Token) && base.ExcludeFunction(i);
    }
  }
}
