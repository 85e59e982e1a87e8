/*
 * Expression context that also offers columns, tables, views, materialized views, synonyms and
 * databases. The Oracle subclass builds on it and adds the function keyword rule.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class TableCollectionExpressionContext : ExpressionContext
  {
    /// <summary>
    /// Table-like sources and their owners added to the ExpressionContext types.
    /// </summary>
    private static readonly BitSet ObjectTypes =
      DeclarationType.Column |
      DeclarationType.Table |
      DeclarationType.View |
      DeclarationType.MaterializedView |
      DeclarationType.Synonym |
      DeclarationType.Database;

    public TableCollectionExpressionContext(CodeContexts name)
      : base(name) {
      AddType(ObjectTypes);
    }
  }
}
