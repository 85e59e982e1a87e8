/*
 * Tunes the core GROUP BY context for Oracle. The base gets null as its second argument, and
 * keyword exclusion defers to the base only for tokens OracleFunctionTokens does not allow.
 */
namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts;

using Devart.SytaTor.SqlComplete;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

internal class OracleGroupByContext : GroupByContext
{
    public OracleGroupByContext(CodeContexts i) : base(i, null)
    {
    }

    protected override bool ExcludeFunction(KeywordItem i)
    {
        // Tokens passing OracleFunctionTokens.IsAllowed are always kept, overriding any base exclusion.
        return !Devart.SytaTor.SqlComplete.Core.Oracle.Contexts.OracleFunctionTokens.IsAllowed(i.Token) && base.ExcludeFunction(i);
    }
}
